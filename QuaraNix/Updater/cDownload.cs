using System;
using System.Net;

namespace QuaraNix
{
    namespace Updater
    {
        /// <summary>
        /// Downloads one address into a file
        /// </summary>
        public class cDownload
        {
            /// <summary>
            /// Downloads the address to the file; returns once the file is written
            /// </summary>
            public void Initialise(Uri Address, String FileName)
            {
                WebClient client = new WebClient();
                client.DownloadFile(Address, FileName);
            }
        }
    }
}
