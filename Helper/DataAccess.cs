using System.Collections.Generic;
using System.Threading.Tasks;

namespace Helper
{
    public static class DataAccess
    {
        /// <summary>
        /// Reads the student's name off the UI thread; null where no student has that id.
        /// </summary>
        public static Task<string> GetNameOfStudent(int studentID)
        {
            return Task.Run(() => DataAccessHelper.ExecuteScalar("SELECT NameOfStudent FROM [Institution].[Student] WHERE StudentID = @studentID",
                new Dictionary<string, object> { { "@studentID", studentID } }));
        }
    }
}
