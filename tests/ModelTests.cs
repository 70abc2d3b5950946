/*
 * Checks change notification and reset behaviour of the exam result models. Each PropertyChanged
 * name is recorded in a list, and the list is compared as an ordered sequence.
 */
using System.Collections.Generic;
using Helper.Models;
using Xunit;

namespace Tests
{
    public class ModelTests
    {
        [Fact]
        public void ExamResultNotifiesRealChangesAndResets()
        {
            var result = new ExamResultModel();
            var changed = new List<string>();
            result.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            result.StudentID = 5;
            result.StudentID = 5;
            result.ExamID = 2;
            var entries = result.Entries;
            entries.Add(new ExamResultSubjectModel());
            result.Reset();

            // Setting StudentID to the same value twice raises only one event, and Reset then
            // raises StudentID, ExamID and Entries in that order.
            Assert.Equal(new[] { "StudentID", "ExamID", "StudentID", "ExamID", "Entries" }, changed);
            Assert.Equal(0, result.StudentID);
            Assert.Empty(result.Entries);
            // The earlier reference still holds its item, so Reset gives Entries a new collection
            // instead of clearing the old one.
            Assert.Single(entries);
        }

        [Fact]
        public void ExamResultSubjectCopiesTheSubjectAndResetsAll()
        {
            // The constructor copies SubjectID and NameOfSubject from the subject, and the handler
            // is attached afterwards, so only Reset's events are recorded.
            var entry = new ExamResultSubjectModel(new SubjectModel { SubjectID = 3, NameOfSubject = "Maths" }) { Score = 71.5m, Remarks = "Good" };
            var changed = new List<string>();
            entry.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            Assert.Equal(3, entry.SubjectID);
            Assert.Equal("Maths", entry.NameOfSubject);
            entry.Reset();

            Assert.Equal(new[] { "SubjectID", "NameOfSubject", "Score", "Remarks" }, changed);
            // Reset sets strings to empty rather than null.
            Assert.Equal("", entry.NameOfSubject);
            Assert.Equal(0m, entry.Score);
            Assert.Equal("", entry.Remarks);
        }
    }
}
