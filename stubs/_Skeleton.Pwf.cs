// TEMPORARY skeleton (PWF helper): move each type to its proper file, then delete this file.
namespace Sage.PL.PWF.Defs { public interface ISdFileRepository { } public class SdFileRecord { } public class PwfConfigRecord { } public class PwfTaskRecord { } public interface IPwfConfigRepository { } public enum StateSdConnection { } }
namespace Sage.PL.PWF.ApplicationLayer { public class Pwf { } public class DocumentService { } }
namespace Sage.PL.SDrive.Defs { }
