// Plays the host's part: creates the database, signs a user in, and runs every job of the library.
using Cyrovio.Common.BusinessLayer.Enums;
using Cyrovio.Common.BusinessLayer.User;
using Cyrovio.Engineering.BusinessLayer;
using Cyrovio.Engineering.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.IO;

// Seeds a fresh SQLite database from the embedded schema with one user, two projects and two
// purposes of issue, then signs that user in. It then drives EngineeringManager through seven
// numbered steps and prints what each one returns. Steps 1 and 2 create rows through one shared
// manager and keep the wrappers. Later steps read back through new managers, so they print what
// actually reached the database. The sign-in must happen before any wrapper is saved, because the
// creation and modification stamps printed below are taken from the signed-in user.
var projectId = Guid.NewGuid();
var emptyProjectId = Guid.NewGuid();
using (var context = new ROSEDBDocumentEntities())
{
    var connection = (Microsoft.Data.Sqlite.SqliteConnection)context.Database.Connection;
    // Deleting the file that the connection names gives every run an empty database. By default,
    // Microsoft.Data.Sqlite creates the file again when the schema command opens the connection.
    File.Delete(connection.DataSource);
    using (var schema = new StreamReader(typeof(ROSEDBDocumentEntities).Assembly.GetManifestResourceStream("Schema.sql")))
        context.Database.ExecuteSqlCommand(schema.ReadToEnd());
    var user = context.t100SecurityUsers.Add(new t100SecurityUsers { LastName = "Karimi" });
    context.t0001Projects.Add(new t0001Projects { ProjectID = projectId, ProjectP3ID = 101 });
    context.t0001Projects.Add(new t0001Projects { ProjectID = emptyProjectId, ProjectP3ID = 102 });
    // The documents below refer to these two purposes by the IDs 1 and 2.
    context.TPurposeOfIssues.Add(new TPurposeOfIssue { Title = "For Approval", Type = 1 });
    context.TPurposeOfIssues.Add(new TPurposeOfIssue { Title = "For Information", Type = 2 });
    context.SaveChanges();
    // This runs after SaveChanges because the user's key is assigned only by that save. Signing in
    // earlier would pass an unassigned ID.
    UserManager.SetCurrentUser(new UserInfo { ID = user.UserID });
}

var manager = new EngineeringManager();
Console.WriteLine("1. Register transmittals");
var transmittals = new List<Transmittal>();
foreach (var no in new[] { "TR-001", "TR-002" })
{
    var transmittal = manager.MakeTransmittalInstance();
    transmittal.TransmittalNo = no;
    transmittal.TransmittalDate = new DateTime(2026, 12, 1);
    transmittal.TransmittalType = TransmittalType.Type1;
    transmittal.Description = "Issue of " + no;
    transmittal.Save();
    transmittals.Add(transmittal);
    Console.WriteLine($"   #{transmittal.ID} {no}: created by {transmittal.Entity.CreationUserID} at {transmittal.Entity.CreationDate:HH:mm:ss.fff}, modified by {transmittal.LastModifiedUserID} at {transmittal.LastModifiedDate:HH:mm:ss.fff}");
}
// Saving the same wrapper again updates its row. The line printed next shows the creation time
// unchanged and the modification time moved on.
transmittals[0].Description = "Reissue of TR-001";
transmittals[0].Save();
Console.WriteLine($"   saved TR-001 again: created at {transmittals[0].Entity.CreationDate:HH:mm:ss.fff}, modified at {transmittals[0].LastModifiedDate:HH:mm:ss.fff}");

Console.WriteLine("2. Register engineering documents");
// Each tuple holds the discipline ID and name, the document number, an index into transmittals (0
// is TR-001, 1 is TR-002), a purpose of issue ID or null, and a workflow state.
var documents = new[]
{
    (1, "Civil", "CV-001", 0, 1, DocumentState.State8),
    (1, "Civil", "CV-002", 0, (int?)null, DocumentState.State1),
    (2, "Piping", "PP-001", 1, 2, DocumentState.State5)
};
foreach (var (disciplineId, disciplineName, documentNo, transmittal, purposeId, state) in documents)
{
    var document = manager.MakelDocumentInstance();
    document.ProjectID = projectId;
    document.DisciplineID = disciplineId;
    document.DisciplineName = disciplineName;
    document.DocumentNo = documentNo;
    document.DocumentTitle = "Title of " + documentNo;
    document.SheetNo = 1;
    document.Revision = "A";
    document.Description = "First issue";
    document.FileDirection = "Out";
    document.TransmittalID = transmittals[transmittal].ID;
    document.PurposeOfIssueID = purposeId;
    document.CurrentState = state;
    document.CheckDocNumber = true;
    document.CheckDocTitle = true;
    document.Save();
    Console.WriteLine($"   #{document.ID} {documentNo}: created by {document.CreationUserID}, modified at {document.LastModifiedDate:HH:mm:ss.fff}");
}

Console.WriteLine("3. List a project's transmittals");
// The second project never gets documents, so its count prints 0. The first lists TR-001 and
// TR-002, since each holds one of its documents.
foreach (var project in new[] { projectId, emptyProjectId })
{
    var listed = new EngineeringManager().GetTransmittals(project);
    Console.WriteLine($"   project {project}: {listed.Count} transmittal(s)");
    foreach (var transmittal in listed)
        Console.WriteLine($"   {transmittal.TransmittalNo} {transmittal.TransmittalDate:d} {transmittal.TransmittalType} \"{transmittal.Description}\" HasDocument={transmittal.HasDocument}");
}

Console.WriteLine("4. List a project's documents");
// A null discipline lists all three documents; discipline 1 narrows the list to CV-001 and CV-002.
foreach (var discipline in new int?[] { null, 1 })
{
    var listed = new EngineeringManager().GetEngineeringDocuments(projectId, discipline);
    Console.WriteLine($"   discipline {discipline?.ToString() ?? "(all)"}: {listed.Count} document(s)");
    foreach (var document in listed)
        Console.WriteLine($"   {document.DocumentNo} \"{document.DocumentTitle}\" {document.DisciplineName} rev {document.Revision}: purpose \"{document.PurposeOfIssue}\", by {document.CreationUser}, {document.CurrentState}");
}
// Discipline 2 holds only PP-001, so [0] picks it. The revision is re-read through a new manager
// to show that B was stored.
var changing = new EngineeringManager().GetEngineeringDocuments(projectId, 2)[0];
changing.Revision = "B";
changing.Save();
Console.WriteLine($"   changed {changing.DocumentNo} to rev {new EngineeringManager().GetEngineeringDocuments(projectId, 2)[0].Revision}");

Console.WriteLine("5. Follow documents to their transmittals");
// Each of the three documents was given a transmittal in step 2, so each line names TR-001 or
// TR-002.
foreach (var document in new EngineeringManager().GetEngineeringDocuments(projectId, null))
    Console.WriteLine($"   {document.DocumentNo} -> {document.TransmittalInfo.Value.TransmittalNo} (ID {document.TransmittalInfo.ID.Value})");

Console.WriteLine("6. Read the document catalogue of project 101");
// GetDocuments takes the project's ProjectP3ID (101 here) rather than its Guid, so it finds the
// project through its t0001Projects row.
foreach (var discipline in new[] { 1, 2 })
    foreach (var document in new EngineeringManager().GetDocuments(101, discipline))
        Console.WriteLine($"   #{document.Id} {document.DocShortName} \"{document.DocTitle}\" {document.DisciplineId} {document.DisciplineName} ({document.ProjId}, {document.ProjectId})");

Console.WriteLine("7. Show role inboxes");
// By the states the tests assign to each position: position 4 with discipline 1 holds CV-001
// (state 8). Position 7 holds CV-001 and CV-002 (states 8 and 1). Position 8, whose DisciplineID
// stays 0, holds PP-001 (state 5).
foreach (var role in new[] { new Role { PositionID = 4, DisciplineID = 1 }, new Role { PositionID = 7, DisciplineID = 1 }, new Role { PositionID = 8 }, new Role { PositionID = 99 } })
{
    var inbox = new EngineeringManager().GetDocumentCartable(projectId, new List<Role> { role });
    Console.WriteLine($"   position {role.PositionID}: {string.Join(", ", inbox.ConvertAll(d => d.DocumentNo + " " + d.CurrentState))}");
}
