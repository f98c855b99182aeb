using System;
using UnityEngine;
using GooglePlayGames;
using Prime31.MessageKit;

/// <summary>
/// Signs the player in to Play Games, the active social platform.
/// </summary>
public class SocialManager {

    public SocialManager() {
        PlayGamesPlatform.Activate();
    }

    public bool LoggedIn {
        get {
            return Social.localUser.authenticated;
        }
    }

    public void LogIn(Action<bool> loginHandler) {
        Social.localUser.Authenticate((success) => {
            loginHandler(success);
            if (success) {
                MessageKit<bool>.post(MessageType.LoggedInChanged, true);
            }
        });
    }
}
