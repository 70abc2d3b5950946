/*
 * A bindable subject with an id and a name. Each setter raises PropertyChanged only when the value
 * changes, and a new or reset model has id 0 and an empty name.
 */
namespace Helper.Models
{
    public class SubjectModel : ModelBase
    {
        int      subjectID;
        string   nameOfSubject;

        public SubjectModel()
        {
            SubjectID     = 0;
            NameOfSubject = "";
        }

        public int SubjectID
        {
            get
            {
                return subjectID;
            }

            set
            {
                if (value != subjectID)
                {
                    subjectID = value;
                    NotifyPropertyChanged("SubjectID");
                }
            }
        }

        public string NameOfSubject
        {
            get
            {
                return nameOfSubject;
            }

            set
            {
                // String inequality compares contents, so assigning an equal name raises nothing.
                // Null counts as different from the empty default and is stored.
                if (value != nameOfSubject)
                {
                    nameOfSubject = value;
                    NotifyPropertyChanged("NameOfSubject");
                }
            }
        }

        public override void Reset()
        {
            SubjectID     = 0;
            NameOfSubject = "";
        }
    }
}
