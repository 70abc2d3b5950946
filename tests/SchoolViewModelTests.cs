/*
 * Exercises the school view models against application settings: values saved through one setup
 * page must be visible to a new instance after a reload. The school page must also list its
 * sub-pages in a fixed order.
 */
using System.Linq;
using Dalsalio.ViewModels;
using Helper.Properties;
using Xunit;

namespace Tests
{
    public class SchoolViewModelTests
    {
        [Fact]
        public void SavedSchoolLoadsIntoTheNextSetupPage()
        {
            try
            {
                var setup = new SchoolSetupVM();
                setup.School.Name = "Hillside Academy";
                setup.School.Motto = "Learn to serve";
                Assert.True(setup.SaveCommand.CanExecute(null));
                setup.SaveCommand.Execute(null);
                // Reload rereads the persisted settings, so the next instance is checked against
                // stored values rather than only in-memory ones.
                Settings.Default.Reload();

                var next = new SchoolSetupVM();
                Assert.Equal("Hillside Academy", next.School.Name);
                Assert.Equal("Learn to serve", next.School.Motto);
            }
            finally
            {
                // Resetting in finally restores the default settings even when an assertion fails,
                // so saved values do not leak into other tests.
                Settings.Default.Reset();
            }
        }

        [Fact]
        public void SchoolListsItsPagesInOrder()
        {
            var school = new SchoolVM();

            Assert.Equal("SCHOOL", school.Title);
            Assert.Equal(new[] { typeof(ClassSubjectSetupVM), typeof(SchoolSetupVM) }, school.MenuItems.Select(page => page.GetType()));
        }
    }
}
