// Stand-in for Firebase (Firebase): the app object; it only keeps the editor settings given to it.
namespace Firebase
{
    public class FirebaseApp
    {
        private static readonly FirebaseApp defaultInstance = new FirebaseApp();

        internal string editorDatabaseUrl;
        internal string editorP12FileName;
        internal string editorServiceAccountEmail;
        internal string editorP12Password;

        private FirebaseApp()
        {
        }

        public static FirebaseApp DefaultInstance
        {
            get { return defaultInstance; }
        }
    }
}
