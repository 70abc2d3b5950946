/*
 * A bindable model holding only a student id. Its setter raises PropertyChanged on a change, and
 * both the constructor and Reset set the id to 0.
 */
namespace Helper.Models
{
    public class StudentModel : ModelBase
    {
        int      studentID;

        public StudentModel()
        {
            StudentID = 0;
        }

        public int StudentID
        {
            get
            {
                return studentID;
            }

            set
            {
                if (value != studentID)
                {
                    studentID = value;
                    NotifyPropertyChanged("StudentID");
                }
            }
        }

        public override void Reset()
        {
            StudentID = 0;
        }
    }
}
