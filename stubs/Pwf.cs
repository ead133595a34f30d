// Stand-in for the document-exchange library (Sage.PL.PWF.*): its records, repositories over the
// host's database, the Pwf object with its configuration and session, and the document service.
using System;
using System.IO;
using Sage.PL.PWF.Defs;
using Sage.PL.SDrive.Defs;
using SAGEPL.CRUNCHER;

namespace Sage.PL.PWF.Defs
{
    public interface IPwfConfigRepository { }

    public interface ISdFileRepository { }

    public enum StateSdConnection { Disconnected, Connected }

    public class PwfConfigRecord
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public string Configuration { get; set; }
    }

    public class SdFileRecord
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string RealName { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime DocumentDate { get; set; }
        public short DocumentKind { get; set; }
        public short DocumentType { get; set; }
        public int DocumentId { get; set; }
        public Guid DocumentGuid { get; set; }
        public bool HasElectronicForm { get; set; }
        public short State { get; set; }
        public short InternalState { get; set; }
        public short Version { get; set; }
        public short AcceptedVersion { get; set; }
        public int CompanyId { get; set; }
        public DateTime FileCreationDate { get; set; }
        public DateTime FileUpdateDate { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public DateTime SynchronizationDate { get; set; }
    }

    public class PwfTaskRecord
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public short TypeTask { get; set; }
        public string TaskCode { get; set; }
        public Guid GuidId { get; set; }
        public short State { get; set; }
        public string Description { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public double Progress { get; set; }
        public int SessionId { get; set; }
        public string UserName { get; set; }
        public int SdFileId { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime UpdateDate { get; set; }
    }

    /// <summary>The repositories over the host's database (it must be open).</summary>
    public class PwfRepository : CBtbaseRepository, IPwfConfigRepository, ISdFileRepository
    {
        public PwfRepository(CXBtbase btbase) : base(btbase)
        {
        }
    }

    public class PwfConfigurationInfo
    {
        public string Folder { get; set; }
        public bool UseEDS { get; set; }
    }

    public class SessionParameters
    {
        public bool SageDriveExtendedFunctionality { get; set; }
    }

    public class EdsCredentials
    {
        public EdsCredentials(string userName, string password, string certificate)
        {
            UserName = userName;
            Password = password;
            Certificate = certificate;
        }

        public string UserName { get; }
        internal string Password { get; }
        public string Certificate { get; }
    }

    public class RepositoryException : Exception
    {
        public RepositoryException(int errorCode) : base("Repository status " + errorCode)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }
}

namespace Sage.PL.PWF.ApplicationLayer
{
    /// <summary>The document exchange of one folder; a drive controller only when a folder is set.</summary>
    public class Pwf
    {
        public Pwf(string folder)
        {
            ConfigurationInfo = new PwfConfigurationInfo { Folder = folder };
            DriveController = string.IsNullOrEmpty(folder) ? null : new DriveController(folder);
        }

        public PwfConfigurationInfo ConfigurationInfo { get; }
        public SessionParameters SessionParameters { get; } = new SessionParameters();
        public DriveController DriveController { get; }
        public EdsCredentials EdsCredentials { get; private set; }

        /// <summary>EDS is used once a user, password and certificate are all given.</summary>
        public void SetEdsCredentials(EdsCredentials credentials)
        {
            EdsCredentials = credentials;
            ConfigurationInfo.UseEDS = !string.IsNullOrEmpty(credentials.UserName) && !string.IsNullOrEmpty(credentials.Password)
                && !string.IsNullOrEmpty(credentials.Certificate);
        }
    }

    public class DocumentService
    {
        private readonly Pwf pwf;

        public DocumentService(Pwf pwf)
        {
            this.pwf = pwf;
        }

        public string Folder => pwf.ConfigurationInfo.Folder;

        /// <summary>Each file in the exchange folder is one document waiting to be imported.</summary>
        public int FilesReadyToImportCount()
        {
            return Directory.GetFiles(Folder).Length;
        }
    }
}
