namespace GoogleContacts
{
    class GoogleContacts
    {
    }
}
