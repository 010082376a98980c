namespace Cyrovio.Common.BusinessLayer.User
{
    /// <summary>
    /// Holds the signed-in user; signing in belongs to the host program, which sets it.
    /// </summary>
    public static class UserManager
    {
        private static UserInfo currentUser;

        public static UserInfo GetCurrentUser()
        {
            return currentUser;
        }

        public static void SetCurrentUser(UserInfo user)
        {
            currentUser = user;
        }
    }

    public class UserInfo
    {
        public int ID { get; set; }
    }

    /// <summary>
    /// A position that the user holds in a discipline; the position decides the inbox.
    /// </summary>
    public class Role
    {
        public int PositionID { get; set; }
        public int DisciplineID { get; set; }
    }
}
