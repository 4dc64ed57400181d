// Stand-in for Prime31's Facebook plug-in: no sign-in service here, so there is no session; a login request is only logged.
// Only a test's own call (debugSetSessionValid) gives a session; a post then hands its content to the completion handler.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class FacebookAndroid
    {
        private static bool sessionValid;

        public static bool isSessionValid()
        {
            return sessionValid;
        }

        public static void loginWithReadPermissions(string[] permissions)
        {
            Debug.Log("Facebook: login requested (" + string.Join(",", permissions) + "); no sign-in service here");
        }

        // tests only
        public static void debugSetSessionValid(bool isValid)
        {
            sessionValid = isValid;
        }
    }

    public class Facebook
    {
        public static readonly Facebook instance = new Facebook();

        public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
        {
            if (!FacebookAndroid.isSessionValid())
            {
                completionHandler("Facebook: no session", null);
                return;
            }
            Dictionary<string, object> post = new Dictionary<string, object>();
            post["message"] = message;
            post["link"] = link;
            post["name"] = linkName;
            post["picture"] = linkToImage;
            post["caption"] = caption;
            completionHandler(null, post);
        }
    }
}
