/*
 * Declares an empty, non-public class with no members or behavior.
 */
namespace GoogleContacts
{
    class GoogleContacts
    {
    }
}
