// Stand-in for SAGEPL.CRUNCHER: the host's managed database handle and the base of the repositories
// built over it.
using System;
using System.IO;

namespace SAGEPL.CRUNCHER
{
    /// <summary>A database at a path; it is open when the path exists.</summary>
    public class CXBtbase
    {
        public CXBtbase(string path)
        {
            Path = path;
            IsOpen = File.Exists(path) || Directory.Exists(path);
        }

        public string Path { get; }

        public bool IsOpen { get; }

        public override string ToString()
        {
            return Path;
        }
    }

    public class CBtbaseRepository
    {
        public CBtbaseRepository(CXBtbase btbase)
        {
            if (btbase == null || !btbase.IsOpen)
            {
                throw new InvalidOperationException("The database is not open.");
            }
            Btbase = btbase;
        }

        public CXBtbase Btbase { get; }
    }
}
