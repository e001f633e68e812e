// Stand-in for the paid mail library's PST storage types: the program names a folder type as a
// parameter and disposes a storage that it never opens.
using System;

namespace Aspose.Email.Storage.Pst
{
    public class FolderInfo
    {
    }

    public class PersonalStorage : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
