using System;
using System.IO;

namespace QuaraNix
{
    namespace Updater
    {
        /// <summary>
        /// The updater information file: UInt32 header, UInt32 build, UInt32 count, then count strings
        /// (BinaryReader format); the first string is the MD5 of the updater exe.
        /// </summary>
        public class cMELRAVOUpdaterInfo
        {
            public UInt32 Build;
            public String[] FileInfo;

            public cMELRAVOUpdaterInfo(String path)
            {
                using (BinaryReader br = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read)))
                {
                    br.ReadUInt32(); //Skip header
                    Build = br.ReadUInt32();
                    UInt32 count = br.ReadUInt32();
                    FileInfo = new String[count];
                    for (int i = 0; i < count; i++)
                    {
                        FileInfo[i] = br.ReadString();
                    }
                }
            }
        }
    }
}
