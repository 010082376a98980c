using System;

namespace Cyrovio.Common.BusinessLayer
{
    /// <summary>
    /// Display name of a business wrapper.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DescriptionAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
