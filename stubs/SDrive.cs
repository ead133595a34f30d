// Stand-in for the drive library (Sage.PL.SDrive.*): the drive controller of a Pwf object with a
// plain sign-in.
using System;
using System.IO;
using Sage.PL.PWF.Defs;

namespace Sage.PL.SDrive.Defs
{
    public class DriveController
    {
        private readonly string folder;

        public DriveController(string folder)
        {
            this.folder = folder;
        }

        public event Action<StateSdConnection> ConnectionStateChanged;

        public string UserName { get; private set; }

        public bool IsSdConfigured()
        {
            return Directory.Exists(folder);
        }

        public bool IsLoggedIn()
        {
            return UserName != null;
        }

        public bool IsSdInitialised()
        {
            return IsSdConfigured() && IsLoggedIn();
        }

        public void LogIn(string userName)
        {
            UserName = userName;
            ConnectionStateChanged?.Invoke(StateSdConnection.Connected);
        }
    }
}
