using System;

namespace Cyrovio.Engineering.BusinessLayer
{
    /// <summary>
    /// Document catalogue row built by GetDocuments from VEngineeringDocument.
    /// </summary>
    public class Document
    {
        public int Id { get; set; }
        public int ProjId { get; set; }
        public Guid ProjectId { get; set; }
        public string DocShortName { get; set; }
        public string DocTitle { get; set; }
        public int DisciplineId { get; set; }
        public string DisciplineName { get; set; }
    }
}
