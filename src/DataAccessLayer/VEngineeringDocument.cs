/*
 * Read-only row shape of the engineering document view; GetDocuments filters it on ProjId and
 * DisciplineId and copies some of its fields into Document objects.
 */
using System;

namespace Cyrovio.Engineering.DataAccessLayer
{
    public class VEngineeringDocument
    {
        public int Id { get; set; }
        /// <summary>
        /// Nullable here, but rows filtered on a given ProjId always carry a value.
        /// </summary>
        public Nullable<int> ProjId { get; set; }
        public System.Guid ProjectId { get; set; }
        public string DocShortName { get; set; }
        public string DocTitle { get; set; }
        public string DisciplineType { get; set; }
        public string DisciplineShort { get; set; }
        public string DisciplineName { get; set; }
        public int DisciplineId { get; set; }
    }
}
