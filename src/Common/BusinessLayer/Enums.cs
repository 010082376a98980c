namespace Cyrovio.Common.BusinessLayer.Enums
{
    /// <summary>
    /// Stored in a byte column.
    /// </summary>
    public enum TransmittalType : byte
    {
        Type1 = 1,
        Type2 = 2
    }

    /// <summary>
    /// Workflow state of an engineering document; GetDocumentCartable tests the values 1 to 10.
    /// </summary>
    public enum DocumentState
    {
        State1 = 1,
        State2 = 2,
        State3 = 3,
        State4 = 4,
        State5 = 5,
        State6 = 6,
        State7 = 7,
        State8 = 8,
        State9 = 9,
        State10 = 10
    }
}
