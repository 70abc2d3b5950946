/*
 * Declares an empty public class that holds no state and defines no members.
 */
using Helper.Models;

namespace Helper
{
    public class FaceBookHelper
    {
    }
}
