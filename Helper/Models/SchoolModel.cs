/*
 * Holds a school's name, contact details and motto as plain auto-properties. Setting them raises
 * no change notification from this class, and every value starts as null.
 */
namespace Helper.Models
{
    public class SchoolModel : ModelBase
    {
        public SchoolModel()
        {

        }

        public string Name { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string PhoneNo { get; set; }
        public string AltPhoneNo { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Motto { get; set; }

        public override void Reset()
        {

        }

    }
}
