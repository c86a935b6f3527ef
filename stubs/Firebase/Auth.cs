// Stand-in for Firebase Authentication (Firebase.Auth): a sign-in service kept in memory for the run, but for the
// signed-in user, whom the device keeps (the file FirebaseAuthUser in the persistent data folder) as CurrentUser at the
// next start. Anonymous sign-in makes a user with a fresh id; a Facebook credential signs in the user whose id is derived
// from the token, so that later runs find the same user; email accounts last for the run; Google is refused.
// Sign-ins complete at once; StateChanged is raised on the frame loop when the current user changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.Auth
{
    public enum AuthError
    {
        InvalidCredential,
        OperationNotAllowed,
        EmailAlreadyInUse,
        WrongPassword,
        UserNotFound
    }

    public sealed class FirebaseAuth
    {
        public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();

        readonly Dictionary<string, FirebaseUser> facebookUsers = new Dictionary<string, FirebaseUser>();
        readonly Dictionary<string, (string password, FirebaseUser user)> emailAccounts =
            new Dictionary<string, (string, FirebaseUser)>();

        static string UserFile => Path.Combine(Application.persistentDataPath, "FirebaseAuthUser");

        FirebaseAuth()
        {
            if (File.Exists(UserFile)) CurrentUser = new FirebaseUser(this, File.ReadAllText(UserFile));
        }

        public event EventHandler StateChanged;

        public FirebaseUser CurrentUser { get; private set; }

        public Task<FirebaseUser> SignInAnonymouslyAsync() => SignIn(new FirebaseUser(this, Guid.NewGuid().ToString("N")));

        public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
        {
            switch (credential.Provider)
            {
                case "facebook.com":
                    if (string.IsNullOrEmpty(credential.Token))
                        return Fail(AuthError.InvalidCredential, "The Facebook access token is empty.");
                    string id = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(credential.Token))).Substring(0, 28);
                    lock (facebookUsers)
                    {
                        if (!facebookUsers.TryGetValue(id, out FirebaseUser user))
                            facebookUsers[id] = user = new FirebaseUser(this, id);
                        return SignIn(user);
                    }
                case "password":
                    return SignInWithEmailAndPasswordAsync(credential.Email, credential.Password);
                default:
                    return Fail(AuthError.OperationNotAllowed, "Google sign-in is not available.");
            }
        }

        public Task<FirebaseUser> CreateUserWithEmailAndPasswordAsync(string email, string password)
        {
            lock (emailAccounts)
            {
                if (emailAccounts.ContainsKey(email))
                    return Fail(AuthError.EmailAlreadyInUse, "The email address is already in use by another account.");
                var user = new FirebaseUser(this, Guid.NewGuid().ToString("N"));
                emailAccounts[email] = (password, user);
                return SignIn(user);
            }
        }

        public Task<FirebaseUser> SignInWithEmailAndPasswordAsync(string email, string password)
        {
            lock (emailAccounts)
            {
                if (!emailAccounts.TryGetValue(email, out var account))
                    return Fail(AuthError.UserNotFound, "There is no user record corresponding to this identifier.");
                if (account.password != password)
                    return Fail(AuthError.WrongPassword, "The password is invalid.");
                return SignIn(account.user);
            }
        }

        Task<FirebaseUser> SignIn(FirebaseUser user)
        {
            if (CurrentUser != user)
            {
                CurrentUser = user;
                File.WriteAllText(UserFile, user.UserId);
                EngineLoop.Post(() => StateChanged?.Invoke(this, EventArgs.Empty));
            }
            return Task.FromResult(user);
        }

        static Task<FirebaseUser> Fail(AuthError error, string message) =>
            Task.FromException<FirebaseUser>(new FirebaseException((int)error, message));
    }

    public sealed class FirebaseUser
    {
        readonly FirebaseAuth auth;

        internal FirebaseUser(FirebaseAuth auth, string userId)
        {
            this.auth = auth;
            UserId = userId;
        }

        public string UserId { get; }

        public string DisplayName => "";

        // Signs in with the credential: the user becomes the one that the credential belongs to.
        public Task<FirebaseUser> LinkWithCredentialAsync(Credential credential) => auth.SignInWithCredentialAsync(credential);

        public Task<string> TokenAsync(bool forceRefresh) => Task.FromResult("token-" + UserId);
    }

    public class Credential
    {
        internal string Provider, Token, Email, Password;

        internal Credential() { }
    }

    public static class FacebookAuthProvider
    {
        public static Credential GetCredential(string accessToken) =>
            new Credential { Provider = "facebook.com", Token = accessToken };
    }

    public static class GoogleAuthProvider
    {
        public static Credential GetCredential(string idToken, string accessToken) =>
            new Credential { Provider = "google.com", Token = idToken };
    }

    public static class EmailAuthProvider
    {
        public static Credential GetCredential(string email, string password) =>
            new Credential { Provider = "password", Email = email, Password = password };
    }
}
