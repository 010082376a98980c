/*
 * Checks each job against one SQLite database that the static constructor empties and seeds once:
 * two users, one purpose of issue, and an inbox fixture of 33 documents (11 states times 3 owner
 * and discipline pairs). NewTransmittal and NewDocument create rows through a fresh
 * EngineeringManager and fail the test if Save reports any error. Most tests put their documents
 * in a new project Guid, so lists taken for that project hold only what the test made. The
 * signed-in user is static state shared by every test. The one test that signs in as the other
 * user signs back in as the first before asserting.
 */
using Cyrovio.Common.BusinessLayer.Enums;
using Cyrovio.Common.BusinessLayer.User;
using Cyrovio.Engineering.BusinessLayer;
using Cyrovio.Engineering.DataAccessLayer;
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// The jobs of ../shared/JOBS.md through EngineeringManager, on one fresh database made from the
/// schema, with the example's App.config. One class, so no two tests run at once.
/// </summary>
public class JobTests
{
    /// <summary>
    /// These keys are read back after the seed's SaveChanges. purposeId is the only purpose of
    /// issue, whose title For Approval Job4 expects.
    /// </summary>
    static readonly int userId, otherUserId, purposeId;
    /// <summary>
    /// Only the inbox fixture uses this project, so the inbox tests see exactly its 33 documents.
    /// </summary>
    static readonly Guid inboxProject = Guid.NewGuid();

    static JobTests()
    {
        using (var context = new ROSEDBDocumentEntities())
        {
            // The static constructor runs once per test run, so this wipes the previous run's file
            // before the schema is applied again.
            File.Delete(((SqliteConnection)context.Database.Connection).DataSource);
            using (var schema = new StreamReader(typeof(ROSEDBDocumentEntities).Assembly.GetManifestResourceStream("Schema.sql")))
                context.Database.ExecuteSqlCommand(schema.ReadToEnd());
            var user = context.t100SecurityUsers.Add(new t100SecurityUsers { LastName = "Karimi" });
            var otherUser = context.t100SecurityUsers.Add(new t100SecurityUsers { LastName = "Rahimi" });
            var purpose = context.TPurposeOfIssues.Add(new TPurposeOfIssue { Title = "For Approval", Type = 1 });
            context.SaveChanges();
            (userId, otherUserId, purposeId) = (user.UserID, otherUser.UserID, purpose.ID);
        }
        // Inbox documents "<A: own, B: other user's><discipline>-<state>", in every state and none.
        foreach (var state in new int?[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, null })
            foreach (var (user, discipline) in new[] { (userId, 1), (otherUserId, 1), (userId, 2) })
            {
                // The owner signs in before each save because the creation stamp comes from the
                // current user. A name is built from the owner letter, the discipline and the
                // state. For example, userId, discipline 2 and state 10 give A2-10, and a null
                // state gives A2- with nothing after the dash.
                SignIn(user);
                NewDocument(inboxProject, discipline, $"{(user == userId ? "A" : "B")}{discipline}-{state}", state: (DocumentState?)state);
            }
        // The tests expect userId as creator, so the seed ends signed in as that user.
        SignIn(userId);
    }

    static void SignIn(int id)
    {
        UserManager.SetCurrentUser(new UserInfo { ID = id });
    }

    static Transmittal NewTransmittal(string no)
    {
        var transmittal = new EngineeringManager().MakeTransmittalInstance();
        transmittal.TransmittalNo = no;
        transmittal.TransmittalDate = new DateTime(2026, 12, 1);
        transmittal.TransmittalType = TransmittalType.Type2;
        transmittal.Description = "About " + no;
        Assert.Empty(transmittal.Save());
        return transmittal;
    }

    /// <summary>
    /// Only project, discipline and number are required; the transmittal, purpose and state default
    /// to none.
    /// </summary>
    static EngineeringDocument NewDocument(Guid project, int discipline, string no, int? transmittalId = null, int? purpose = null, DocumentState? state = null)
    {
        var document = new EngineeringManager().MakelDocumentInstance();
        document.ProjectID = project;
        document.DisciplineID = discipline;
        document.DisciplineName = "Discipline " + discipline;
        document.DocumentNo = no;
        document.DocumentTitle = "Title of " + no;
        document.SheetNo = 2;
        document.Revision = "A";
        document.Description = "First issue";
        document.FileDirection = "Out";
        document.TransmittalID = transmittalId;
        document.PurposeOfIssueID = purpose;
        // With no state given, CurrentState is left as the wrapper made it. The theory below lists
        // such fixture documents in no inbox.
        if (state.HasValue)
            document.CurrentState = state.Value;
        document.CheckDocNumber = true;
        document.UploadPdf = false;
        Assert.Empty(document.Save());
        return document;
    }

    [Fact]
    public void Job1_RegistersATransmittalWithItsStamps()
    {
        // Taken before the save, so InRange can check that CreationDate falls between the test's
        // start and LastModifiedDate.
        var before = DateTime.Now;
        var saved = NewTransmittal("T-1");
        // A new context reads the row from the database rather than from the entity the manager
        // tracks. TransmittalType is stored as a byte, hence the cast in the expected tuple.
        var row = new ROSEDBDocumentEntities().TTransmittals.Single(t => t.ID == saved.ID);
        Assert.Equal(("T-1", new DateTime(2026, 12, 1), (byte)TransmittalType.Type2, "About T-1", userId, userId),
            (row.TransmittalNo, row.TransmittalDate, row.TransmittalType, row.Description, row.CreationUserID, row.LastModifiedUserID));
        Assert.InRange(row.CreationDate, before, row.LastModifiedDate.Value);
    }

    [Fact]
    public void SecondSaveKeepsCreationStampsAndMovesModifiedOnes()
    {
        var transmittal = NewTransmittal("T-2");
        var document = NewDocument(Guid.NewGuid(), 1, "D-2");
        // Held in memory before the second saves, so the stored values can be compared with them
        // afterwards.
        var created = (transmittal.Entity.CreationDate, document.Entity.CreationDate);
        // The second saves run as the other user: the creator must stay userId while the modifier
        // becomes otherUserId.
        SignIn(otherUserId);
        transmittal.Description = "Changed";
        transmittal.Save();
        document.Revision = "B";
        document.Save();
        // Signed back in before asserting, so a failed assertion cannot leave later tests running
        // as the other user.
        SignIn(userId);
        var context = new ROSEDBDocumentEntities();
        var row = context.TTransmittals.Single(t => t.ID == transmittal.ID);
        Assert.Equal((created.Item1, userId, otherUserId), (row.CreationDate, row.CreationUserID, row.LastModifiedUserID));
        // The comparison is strict, so the second save must stamp a new time rather than keep the
        // first one.
        Assert.True(row.LastModifiedDate > row.CreationDate);
        var documentRow = context.TEngineeringDocuments.Single(d => d.ID == document.ID);
        Assert.Equal((created.Item2, userId, otherUserId, "B"), (documentRow.CreationDate, documentRow.CreationUserID, documentRow.LastModifiedUserID, documentRow.Revision));
        Assert.True(documentRow.LastModifiedDate > documentRow.CreationDate);
    }

    [Fact]
    public void Job2_RegistersADocumentThatCanBeChangedOnceListed()
    {
        var project = Guid.NewGuid();
        var transmittal = NewTransmittal("T-3");
        NewDocument(project, 3, "D-3", transmittal.ID, purposeId, DocumentState.State2);
        // Single works because the project Guid is new to this test. The listed wrapper comes from
        // a fresh manager, not from the one that saved it.
        var listed = new EngineeringManager().GetEngineeringDocuments(project, null).Single();
        Assert.Equal(("D-3", "Title of D-3", 3, "Discipline 3", 2, "A", "First issue", "Out", transmittal.ID, purposeId, DocumentState.State2, true, false, userId),
            (listed.DocumentNo, listed.DocumentTitle, listed.DisciplineID, listed.DisciplineName, listed.SheetNo.Value, listed.Revision, listed.Description, listed.FileDirection,
             listed.TransmittalID.Value, listed.PurposeOfIssueID.Value, listed.CurrentState, listed.CheckDocNumber.Value, listed.UploadPdf.Value, listed.CreationUserID));
        listed.Revision = "C";
        listed.CurrentState = DocumentState.State4;
        // Saving a wrapper taken from a listing updates its row. A second fresh listing confirms
        // that revision C and state 4 were stored.
        Assert.Empty(listed.Save());
        var again = new EngineeringManager().GetEngineeringDocuments(project, null).Single();
        Assert.Equal(("C", DocumentState.State4), (again.Revision, again.CurrentState));
    }

    [Fact]
    public void Job3_ListsOnlyTheTransmittalsHoldingDocumentsOfTheProject()
    {
        // T-4 holds two documents of project, T-4b holds one of otherProject, and T-4c holds none.
        var (project, otherProject) = (Guid.NewGuid(), Guid.NewGuid());
        var held = NewTransmittal("T-4");
        var other = NewTransmittal("T-4b");
        NewTransmittal("T-4c");
        NewDocument(project, 1, "D-4", held.ID);
        NewDocument(project, 2, "D-4a", held.ID);
        NewDocument(otherProject, 1, "D-4b", other.ID);
        // Single proves that T-4 appears once even though two documents point to it, and that T-4b
        // and T-4c are left out.
        var listed = new EngineeringManager().GetTransmittals(project).Single();
        Assert.Equal(("T-4", new DateTime(2026, 12, 1), TransmittalType.Type2, "About T-4", true),
            (listed.TransmittalNo, listed.TransmittalDate, listed.TransmittalType, listed.Description, listed.HasDocument));
        Assert.Equal("T-4b", new EngineeringManager().GetTransmittals(otherProject).Single().TransmittalNo);
        // A project with no documents gives an empty list, not null.
        Assert.Empty(new EngineeringManager().GetTransmittals(Guid.NewGuid()));
    }

    [Fact]
    public void Job4_ListsTheProjectsDocumentsOfAllOrOneDiscipline()
    {
        var project = Guid.NewGuid();
        NewDocument(project, 1, "D-5", null, purposeId, DocumentState.State4);
        // This document has no purpose, so PurposeOfIssue is expected as the empty string. D-5c
        // below sits in another project and must not be listed.
        NewDocument(project, 2, "D-5b", null, null, DocumentState.State6);
        NewDocument(Guid.NewGuid(), 1, "D-5c");
        // Sorted here so the assertion does not depend on the order the manager returns.
        var all = new EngineeringManager().GetEngineeringDocuments(project, null).OrderBy(d => d.DocumentNo).ToList();
        Assert.Equal(new[] { ("D-5", "For Approval", "Karimi", DocumentState.State4), ("D-5b", "", "Karimi", DocumentState.State6) },
            all.Select(d => (d.DocumentNo, d.PurposeOfIssue, d.CreationUser, d.CurrentState)));
        Assert.Equal("D-5b", new EngineeringManager().GetEngineeringDocuments(project, 2).Single().DocumentNo);
    }

    [Fact]
    public void Job5_FollowsADocumentToItsTransmittal()
    {
        var project = Guid.NewGuid();
        var transmittal = NewTransmittal("T-6");
        NewDocument(project, 1, "D-6", transmittal.ID);
        var info = new EngineeringManager().GetEngineeringDocuments(project, null).Single().TransmittalInfo;
        // info.ID.Value is the int? behind the Ref, and the second Value unwraps it.
        Assert.Equal(("T-6", transmittal.ID), (info.Value.TransmittalNo, info.ID.Value.Value));
        // A document without a transmittal has no ID to follow; relinking one moves its TransmittalID.
        Assert.Null(NewDocument(project, 2, "D-6b").TransmittalInfo.ID.Value);
        var other = NewTransmittal("T-6b");
        var listed = new EngineeringManager().GetEngineeringDocuments(project, 1).Single();
        // Writing through the Ref changes TransmittalID, as the re-read after the save shows.
        listed.TransmittalInfo.ID.Value = other.ID;
        Assert.Empty(listed.Save());
        Assert.Equal(other.ID, new EngineeringManager().GetEngineeringDocuments(project, 1).Single().TransmittalID);
    }

    [Fact]
    public void Job6_ReadsTheCatalogueOfAProjectsDiscipline()
    {
        var (project, otherProject) = (Guid.NewGuid(), Guid.NewGuid());
        using (var context = new ROSEDBDocumentEntities())
        {
            // GetDocuments finds a project by ProjectP3ID, so both projects get a t0001Projects
            // row with its own number.
            context.t0001Projects.Add(new t0001Projects { ProjectID = project, ProjectP3ID = 606 });
            context.t0001Projects.Add(new t0001Projects { ProjectID = otherProject, ProjectP3ID = 607 });
            context.SaveChanges();
        }
        var document = NewDocument(project, 1, "D-7");
        NewDocument(project, 2, "D-7b");
        NewDocument(otherProject, 1, "D-7c");
        // Only D-7 is in project 606 and discipline 1: D-7b differs in discipline, and D-7c in
        // project.
        var row = new EngineeringManager().GetDocuments(606, 1).Single();
        Assert.Equal((document.ID, 606, project, "D-7", "Title of D-7", 1, "Discipline 1"),
            (row.Id, row.ProjId, row.ProjectId, row.DocShortName, row.DocTitle, row.DisciplineId, row.DisciplineName));
    }

    [Fact]
    public void Job7_ListsEachRolesInboxInTurn()
    {
        // Roles are answered in the order given and their results are concatenated, with
        // duplicates kept. Position 7 gives own discipline 2 documents in states 10, 8, 6 and 4,
        // plus state 1. Position 4 gives the same four plus state 2. Position 8 gives every state
        // 5 document despite its DisciplineID of 0.
        var roles = new List<Role> { new Role { PositionID = 7, DisciplineID = 2 }, new Role { PositionID = 4, DisciplineID = 2 }, new Role { PositionID = 8 } };
        var inbox = new EngineeringManager().GetDocumentCartable(inboxProject, roles);
        Assert.Equal("A2-10 A2-8 A2-6 A2-4 A2-1 A2-10 A2-8 A2-6 A2-4 A2-2 A2-5 B1-5 A1-5", string.Join(" ", inbox.Select(d => d.DocumentNo)));
        Assert.Equal(DocumentState.State10, inbox[0].CurrentState);
    }

    /// <summary>
    /// Each position maps to fixed states. Position 4 gives own documents in states 10, 8, 6, 4 and
    /// 2 of the role's discipline. Position 7 gives own documents in states 10, 8, 6 and 4, plus
    /// state 1 from any user. Positions 8, 20, 13 and 6 give states 5, 7, 3 and 9 across all users
    /// and disciplines, and position 5 gives nothing. Expected strings list the newest documents
    /// first.
    /// </summary>
    [Theory]
    [InlineData(4, "A1-10 A1-8 A1-6 A1-4 A1-2")]
    [InlineData(7, "A1-10 A1-8 A1-6 A1-4 B1-1 A1-1")]
    [InlineData(8, "A2-5 B1-5 A1-5")]
    [InlineData(20, "A2-7 B1-7 A1-7")]
    [InlineData(13, "A2-3 B1-3 A1-3")]
    [InlineData(6, "A2-9 B1-9 A1-9")]
    [InlineData(5, "")]
    public void InboxOfAPositionHoldsItsStatesOnly(int position, string expected)
    {
        var inbox = new EngineeringManager().GetDocumentCartable(inboxProject, new List<Role> { new Role { PositionID = position, DisciplineID = 1 } });
        Assert.Equal(expected, string.Join(" ", inbox.Select(d => d.DocumentNo)));
    }
}
