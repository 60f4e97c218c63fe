/*
 * Exercises sign attachments against a freshly seeded database: creating a photo for a sign,
 * reading and editing a seeded one, deleting, and listing a sign's attachments. Each test writes
 * through the business object, then checks the stored row with direct SQL through the base class's
 * Value helper. The assertions therefore depend on the _cgSigns_cgAttachments column names and on
 * the inserted and updated flags that saving sets.
 */
using System.ComponentModel;
using System.Linq;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Signs.Business;
using Xunit;

namespace QuateRio.Mobile.Signs.Tests
{
    public class AttachmentsTests : DatabaseTest
    {
        [Fact]
        public void AddPhoto_StoresInsertedRowNamedAfterTheSign()
        {
            // A new photo for sign 10 gets a generated attachment path under the storage card,
            // built from the sign's ID (S-10) and two six-digit groups, as the pattern below
            // checks.
            SignsAttachments photo = SignsAttachments.NewSignsAttachments(10);
            photo.Notes = "O'Brien St";
            photo.Captured = 1;
            photo.Save();

            // This FROM/WHERE tail is shared by the queries below; the stored note keeps its
            // apostrophe, so the save must quote it.
            string where = " FROM _cgSigns_cgAttachments WHERE _cgAttachmentsOid = " + photo.Oid;
            Assert.Equal(1, Value("SELECT inserted" + where));
            Assert.Equal("O'Brien St", Value("SELECT _Notes" + where));
            Assert.Matches(@"^\\Storage Card\\Signs\\S-10-\d{6}-\d{6}\.jpg$", (string)Value("SELECT _Attachment" + where));

            SignsAttachments empty = SignsAttachments.NewSignsAttachments(12);
            empty.Attachment = "";
            // An empty attachment name fails validation: Save throws, and no row is written under
            // the new object's Oid.
            MobileException refused = Assert.Throws<MobileException>(() => empty.Save());
            Assert.Contains("Attachment required", refused.Message);
            Assert.Equal(0, Value("SELECT COUNT(*)" + " FROM _cgSigns_cgAttachments WHERE _cgAttachmentsOid = " + empty.Oid));
        }

        [Fact]
        public void Save_RefusesAnAttachmentNameOverTheMaximumLength()
        {
            SignsAttachments photo = SignsAttachments.NewSignsAttachments(10);
            // 255 characters is one over the limit of 254.
            photo.Attachment = new string('x', 255);

            Assert.Contains("Attachment can not exceed 254 characters", Assert.Throws<MobileException>(() => photo.Save()).Message);
        }

        [Fact]
        public void OpenAndEdit_ReadsStoredValuesAndWritesUpdated()
        {
            SignsAttachments photo = SignsAttachments.GetSignsAttachments(30);

            Assert.Equal("O'Brien St", photo.Notes);
            Assert.Equal("12/01/26 10:15 AM", photo.FileDateTime);
            Assert.Equal(1, photo.Captured);
            Assert.Equal("S-10-120126-101500.jpg", photo.Attachment);

            // Editing a loaded row sets its updated flag rather than inserting a new row.
            photo.Notes = "Bent";
            photo.Save();
            Assert.Equal("Bent", Value("SELECT _Notes FROM _cgSigns_cgAttachments WHERE _cgAttachmentsOid = 30"));
            Assert.Equal(1, Value("SELECT updated FROM _cgSigns_cgAttachments WHERE _cgAttachmentsOid = 30"));

            Assert.Throws<MobileException>(() => SignsAttachments.GetSignsAttachments(999));
        }

        [Fact]
        public void Save_InsertsANewPhotoOnceThenUpdatesOnlyWhenChanged()
        {
            // The first Save inserts. A second Save with nothing changed writes no update, so the
            // updated flag stays NULL, which Value returns as null.
            SignsAttachments photo = SignsAttachments.NewSignsAttachments(12);
            photo.Save();
            string updated = "SELECT updated FROM _cgSigns_cgAttachments WHERE _cgAttachmentsOid = " + photo.Oid;

            photo.Save();
            Assert.Null(Value(updated));

            photo.FileDateTime = "03/04/26 05:06 PM";
            photo.Save();
            Assert.Equal(1, Value(updated));
            Assert.Equal("03/04/26 05:06 PM", SignsAttachments.GetSignsAttachments(photo.Oid).FileDateTime);
        }

        [Fact]
        public void Delete_OnlyAnAttachmentInsertedOnTheDevice()
        {
            // Only row 31 may be deleted, matching the rule that only rows inserted on the device
            // can be removed.
            Assert.False(SignsAttachments.CanDelete(30));
            Assert.True(SignsAttachments.CanDelete(31));

            SignsAttachments.DeleteSignsAttachments(31);

            Assert.False(SignsAttachments.Exists(31));
            Assert.True(SignsAttachments.Exists(30));
        }

        [Fact]
        public void ListSignAttachments_OnlyThatSignsWithFormattedDates()
        {
            SignsAttachmentsInfoList list = SignsAttachmentsInfoList.GetList(10);

            Assert.Equal(new[] { 30, 31 }, list.Select(a => a.Oid).OrderBy(o => o));
            Assert.Equal("12/01/26 10:15 AM", list.Single(a => a.Oid == 30).FileDateTime);

            // The filter matches from the start of the value: "12/0" keeps both rows, sorted
            // descending with 31 before 30, while "01/", which appears only inside the values,
            // keeps none.
            var filtered = list.GetSortedFilteredList("FileDateTime", ListSortDirection.Descending, "FileDateTime", "12/0");
            Assert.Equal(new[] { 31, 30 }, filtered.Select(a => a.Oid));
            Assert.Empty(list.GetSortedFilteredList("FileDateTime", ListSortDirection.Ascending, "FileDateTime", "01/"));
        }
    }
}
