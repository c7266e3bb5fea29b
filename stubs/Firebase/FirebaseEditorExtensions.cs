// Stand-in for Firebase's editor settings (Firebase.Unity.Editor): the settings are taken and not used,
// as the database here is a local file.
using Firebase;

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string databaseUrl)
        {
        }

        public static void SetEditorP12FileName(this FirebaseApp app, string p12FileName)
        {
        }

        public static void SetEditorServiceAccountEmail(this FirebaseApp app, string email)
        {
        }

        public static void SetEditorP12Password(this FirebaseApp app, string password)
        {
        }
    }
}
