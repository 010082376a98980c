/*
 * Builds the engineering queries over one shared data context: it creates blank or wrapped
 * transmittal and engineering document objects, lists them by project or discipline, and assembles
 * a per-user document cartable from the caller's roles. Each query filters in the database, calls
 * ToList to load the rows, and only then wraps them with Make or copies them into Document
 * objects, because those calls cannot be translated into SQL. The cartable path also asks
 * UserManager for the current user, so it needs a logged-in user whenever a role with position 4
 * or 7 is passed.
 */
using Cyrovio.Common.BusinessLayer;
using Cyrovio.Common.BusinessLayer.Exceptions;
using Cyrovio.Common.BusinessLayer.User;
using Cyrovio.Common.DataAccessLayer;
using Cyrovio.Engineering.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyrovio.Engineering.BusinessLayer
{
    public class EngineeringManager : BaseManager<ROSEDBDocumentEntities>
    {
        ROSEDBDocumentEntities ctx = new ROSEDBDocumentEntities();

        /// <summary>
        /// The base manager receives its own fresh context, and every method here reads through
        /// Context.
        /// </summary>
        public EngineeringManager() : base(new ROSEDBDocumentEntities())
        {

        }

        public Transmittal MakeTransmittalInstance()
        {
            // Wraps a new, unsaved TTransmittal that is bound to Context.
            return Transmittal.Make(Context);
        }

        public EngineeringDocument MakelDocumentInstance()
        {
            return EngineeringDocument.Make(Context);
        }


        public List<Transmittal> GetTransmittals(Guid projectId)
        {
            // Keeps a transmittal when at least one of its documents belongs to the project, so
            // transmittals with no documents never appear.
            return Context.TTransmittals.Where(x => x.TEngineeringDocuments.Any(d => d.ProjectID == projectId)).ToList().Select(a => Transmittal.Make(Context, a)).ToList();
        }

        public List<EngineeringDocument> GetEngineeringDocuments(Guid projectId, int? disciplineId)
        {
            // A null disciplineId turns the discipline test off; for example, (projectId, null)
            // returns every document of the project, while (projectId, 3) returns only discipline
            // 3.
            return Context.TEngineeringDocuments.Where(x => x.ProjectID == projectId && (!disciplineId.HasValue || x.DisciplineID == disciplineId)).ToList().Select(a => EngineeringDocument.Make(Context, a)).ToList();
        }

        public List<Document> GetDocuments(int projId, int disciplineId)
        {


            // Rows are matched on ProjId equal to projId, so ProjId on every loaded row is
            // non-null and ProjId.Value below cannot throw.
            return Context.VEngineeringDocuments.Where(d => d.ProjId == projId && d.DisciplineId == disciplineId).ToList().Select(a => new Document()
            {
                Id = a.Id,
                ProjId = a.ProjId.Value,
                ProjectId = a.ProjectId,
                DocShortName = a.DocShortName,
                DocTitle = a.DocTitle,
                DisciplineId = a.DisciplineId,
                DisciplineName = a.DisciplineName
            }).ToList();
        }

        public List<EngineeringDocument> GetDocumentCartable(Guid projectId, List<Role> roles)
        {
            // Kept as an unexecuted query, so each role's filter below runs as its own database
            // query.
            var documentsEntity = Context.TEngineeringDocuments.Where(x => x.ProjectID == projectId);
            List<EngineeringDocument> resultEntity = new List<EngineeringDocument>();
            List<EngineeringDocument> res = new List<EngineeringDocument>();
            foreach (var role in roles)
            {
                // Resets the list before each role, so a role that matches nothing or has an
                // unlisted PositionID adds nothing instead of adding the previous role's documents
                // again.
                resultEntity = new List<EngineeringDocument>();
                switch (role.PositionID)
                {
                    case 4:
                        var user = UserManager.GetCurrentUser();
                        // Keeps only the current user's own documents in this role's discipline
                        // whose CurrentState is 8, 2, 6, 4 or 10; a null CurrentState never
                        // matches.
                        resultEntity = documentsEntity.Where(x => x.DisciplineID == role.DisciplineID && x.CreationUserID == user.ID && (x.CurrentState == 8 || x.CurrentState == 2 || x.CurrentState == 6 || x.CurrentState == 4 || x.CurrentState == 10)).OrderByDescending(x => x.CreationDate).ToList().Select(a => EngineeringDocument.Make(Context, a)).ToList();
                        break;


                    case 7:
                        {
                            var us = UserManager.GetCurrentUser();
                            // Loads every document of the role's discipline, and the next filter
                            // then runs in memory.
                            var documentEntities = documentsEntity.Where(x => x.DisciplineID == role.DisciplineID).ToList();
                            // Takes the user's own documents in states 8, 6, 4 or 10 plus every
                            // state 1 document of the discipline, whoever created it.
                            resultEntity = documentEntities.Where(x => (x.CreationUserID == us.ID && (x.CurrentState == 8 || x.CurrentState == 6 || x.CurrentState == 4  || x.CurrentState == 10 )) || x.CurrentState == 1).OrderByDescending(x => x.CreationDate).ToList().Select(a => EngineeringDocument.Make(Context, a)).ToList();
                        }  
                        break;

                    case 8:
                        // From here on, each case filters only on CurrentState across the whole
                        // project, with no discipline or creator test.
                        resultEntity = documentsEntity.Where(x => x.CurrentState == 5).OrderByDescending(x => x.CreationDate).ToList().Select(a => EngineeringDocument.Make(Context, a)).ToList();
                        break;

                    case 20:
                        resultEntity = documentsEntity.Where(x => x.CurrentState == 7).OrderByDescending(x => x.CreationDate).ToList().Select(a => EngineeringDocument.Make(Context, a)).ToList();
                        break;

                    case 13:
                        resultEntity = documentsEntity.Where(x => x.CurrentState == 3).OrderByDescending(x => x.CreationDate).ToList().Select(a => EngineeringDocument.Make(Context, a)).ToList();
                        break;

                    case 6:
                       resultEntity = documentsEntity.Where(x => x.CurrentState == 9).OrderByDescending(x => x.CreationDate).ToList().Select(a => EngineeringDocument.Make(Context, a)).ToList();
                       break;

                    default:
                        break;
                }

                // Appends each role's block, newest first, in the order of roles; a document
                // matched by two roles is added twice, because res is never de-duplicated.
                res.AddRange(resultEntity);
            }

            return res;
        }
    }
}
