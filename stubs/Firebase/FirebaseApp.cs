// Stand-in for Firebase (Firebase): the app object that the editor settings are given to.
namespace Firebase
{
    public class FirebaseApp
    {
        private static readonly FirebaseApp defaultInstance = new FirebaseApp();

        private FirebaseApp()
        {
        }

        public static FirebaseApp DefaultInstance
        {
            get { return defaultInstance; }
        }
    }
}
