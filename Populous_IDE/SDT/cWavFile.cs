/*
 * Builds, reads and writes PCM WAVE files made of a 44-byte header followed by one raw sample
 * block. A cWavFile is filled in one of two ways: from a cPopSound, which derives the size and
 * rate fields from the sound's data, channels and bit depth, or by Load, which parses a file field
 * by field and rejects any tag or format it does not expect. WavFile returns the header and
 * samples as one byte array, while Save writes the same layout to disk. Load and Save report
 * failure with an error box and a false result instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using QuaraNix;


namespace Populous_IDE.SDT
{
    public class cWavFile
    {
        /// <summary>
        /// WavFile copies these arrays byte for byte into the header, whereas Load and Save use the
        /// integer constants below.
        /// </summary>
        byte[] RiffArray = { 0x52, 0x49, 0x46, 0x46 }; //Read RIFF File - Never Changes
        byte[] RiffTypeArray = { 0x57, 0x41, 0x56, 0x45 }; //WAVE - Replacing 'RIFF' - Always To Be WAVE
        byte[] wfBlockTypeArray = { 0x66, 0x6d, 0x74, 0x20 }; //Block Type - Always To Be This
        byte[] DataBlockTypeArray = { 0x64, 0x61, 0x74, 0x61 };

        public const int iRIFF = 0x46464952;  //mmioFOURCC('R', 'I', 'F', 'F');
        public const int iRIFFType = 0x45564157;  //mmioFOURCC('W', 'A', 'V', 'E');
        public const int iDataBlockType = 0x61746164;  //mmioFOURCC('d', 'a', 't', 'a');

        public const uint iWFBlockType = 0x20746D66; //mmioFOURCC('f', 'm', 't', ' ');

        public const uint iWFBlockSize = 16;  //16 == PCMWAVEFORMAT SIZE
        public const ushort iWFFormatTag = 1; //PCM


        int RIFF;
        uint RIFFBlockSize; //RIFF Chunk Size - Size Of The Blocks Within The RIFF
        uint RIFFBlockType;	 //RIFF Chunk Block Type - Always == "WAVE"

        uint wfBlockType;     //Wav Chunk.Label. Always = "fmt "
        uint wfBlockSize;     //Wav Chunk.Size.  Always = 16
        ushort wfFormatTag;      //Audio format 1=PCM,6=A-law, 7=`-law, etc
        ushort wfChannels;       //Number of channels 1=Mono 2=Sterio etc
        uint wfSamplesPerSec;    //Sampling rate. 8000, 441000, etc.
        ushort wfBlockAlign;     //Bytes per sample * Channels - Equals Average bytes per second/sample rate
        uint wfAvgBytesPerSec;   //SamplesPerSec * BytesPerSample - Is equal to SampleRate * BlockAlign
        ushort wfBitsPerSample;  //Bits Per Channel - 8/16

        uint DATABlockType;
        uint DATABlockSize;  //Size of raw wave data
        byte[] wfSoundData; //50khz / sec * secs required * 8 bits wide

        /// <summary>
        /// Sets only the fixed tags and format. Sizes, channels, rates and wfSoundData stay at zero
        /// or null until Load or the property setters fill them, and WavFile and Save both read
        /// wfSoundData.
        /// </summary>
        public cWavFile()
        {
            RIFF = iRIFF;

            RIFFBlockType = iRIFFType;

            DATABlockType = iDataBlockType;

            wfBlockType = iWFBlockType;
            wfBlockSize = iWFBlockSize;
            wfFormatTag = iWFFormatTag;
        }
        public cWavFile(cPopSound p)
        {
            RIFF = iRIFF;

            RIFFBlockSize = (uint)p.SoundData.Length + 36;  //the 44-byte header less the 8 bytes of the RIFF tag and this size
            RIFFBlockType = iRIFFType;

            DATABlockType = iDataBlockType;
            DATABlockSize = (uint)p.SoundData.Length;
            wfSoundData = p.SoundData; //50khz / sec * secs required * 8 bits wide

            wfBlockType = iWFBlockType;
            wfBlockSize = iWFBlockSize;
            wfFormatTag = iWFFormatTag;

            wfChannels = this.Channels = p.Channels;
            wfSamplesPerSec = this.SampleRate = p.SampleRate;
            // This must run before the next line, which multiplies by this field. For 2 channels
            // at 16 bits it gives (2*16)/8 = 4, and at 22050 samples per second the next line
            // gives 88200.
            wfBlockAlign = (ushort)((p.Channels * p.BitRate) / 8);
            wfAvgBytesPerSec = this.SampleRate * this.wfBlockAlign;
            wfBitsPerSample = this.BitRate = p.BitRate;
        }

        /// <summary>
        /// The two size setters store whatever they are given and are not recomputed from Data, so
        /// a caller who replaces Data must update them too.
        /// </summary>
        public uint Riffblocksize { get { return RIFFBlockSize; } set { this.RIFFBlockSize = value; } }
        public uint Datablocksize { get { return DATABlockSize; } set { this.DATABlockSize = value; } }
        public byte[] Data { get { return wfSoundData; } set { this.wfSoundData = value; } }
        public ushort Channels { get { return wfChannels; } set { this.wfChannels = value; } }
        public uint SampleRate { get { return wfSamplesPerSec; } set { this.wfSamplesPerSec = value; } }
        public ushort BitRate { get { return wfBitsPerSample; } set { this.wfBitsPerSample = value; } }
        /// <summary>
        /// Recomputed on each read from Channels and BitRate with integer division, so it follows
        /// later changes made through the setters.
        /// </summary>
        public ushort BlockAlign { get { return (ushort)((this.Channels * this.BitRate) / 8); } }
        /// <summary>
        /// Unlike BlockAlign, this multiplies by the stored wfBlockAlign field, which only the
        /// cPopSound constructor and Load set, so it does not follow later changes to Channels or
        /// BitRate.
        /// </summary>
        public uint AverageBytesPerSec { get { return this.SampleRate * this.wfBlockAlign; } }

        /// <summary>
        /// Fields sit at offsets 0, 4, 8, 12, 16, 20, 22, 24, 28, 32, 34, 36 and 40, and the
        /// samples start at 44. BitConverter uses the machine's byte order, so the numeric fields
        /// come out little-endian, as the format needs, only on little-endian machines.
        /// </summary>
        public byte[] WavFile()
        {
            byte[] buffer = new byte[44];

            for (int i = 0; i < 4; i++) { buffer[i] = RiffArray[i]; }

            byte[] buf = BitConverter.GetBytes(Riffblocksize);
            for (int i = 4; i < 8; i++) { buffer[i] = buf[i - 4]; }

            for (int i = 8; i < 12; i++) { buffer[i] = RiffTypeArray[i - 8]; }
            for (int i = 12; i < 16; i++) { buffer[i] = wfBlockTypeArray[i - 12]; }

            buf = BitConverter.GetBytes(wfBlockSize);
            for (int i = 16; i < 20; i++) { buffer[i] = buf[i - 16]; }

            buf = BitConverter.GetBytes(wfFormatTag);
            for (int i = 20; i < 22; i++) { buffer[i] = buf[i - 20]; }

            buf = BitConverter.GetBytes(wfChannels);
            for (int i = 22; i < 24; i++) { buffer[i] = buf[i - 22]; }

            buf = BitConverter.GetBytes(this.SampleRate);
            for (int i = 24; i < 28; i++) { buffer[i] = buf[i - 24]; }

            // Byte rate and block align are both derived from the properties here, not taken from
            // the stored wfAvgBytesPerSec and wfBlockAlign that Save writes.
            buf = BitConverter.GetBytes(AverageBytesPerSec);
            for (int i = 28; i < 32; i++) { buffer[i] = buf[i - 28]; }

            buf = BitConverter.GetBytes(BlockAlign);
            for (int i = 32; i < 34; i++) { buffer[i] = buf[i - 32]; }

            buf = BitConverter.GetBytes(BitRate);
            for (int i = 34; i < 36; i++) { buffer[i] = buf[i - 34]; }

            for (int i = 36; i < 40; i++) { buffer[i] = DataBlockTypeArray[i - 36]; }

            // This is the stored Datablocksize, not Data.Length, so the two must agree for the
            // header to match the samples appended below.
            buf = BitConverter.GetBytes(Datablocksize);
            for (int i = 40; i < 44; i++) { buffer[i] = buf[i - 40]; }

            Array.Resize(ref buffer, buffer.Length + wfSoundData.Length);

            for (int i = 0; i < wfSoundData.Length; i++) { buffer[i + 44] = wfSoundData[i]; }

            return buffer;
        }

        /// <summary>
        /// Expects the RIFF, WAVE and fmt tags, a PCM format block and then the data chunk
        /// directly. BinaryReader reads little-endian. Any failure, including a tag mismatch thrown
        /// below, ends in the catch and returns false.
        /// </summary>
        public bool Load(string fname)
        {
            bool b = false;

            BinaryReader br = null;

            try
            {
                br = new BinaryReader(File.Open(fname, FileMode.Open, FileAccess.Read));
                RIFF = br.ReadInt32();

                if (RIFF != iRIFF)
                {
                    br.BaseStream.Close();
                    br.Close();
                    throw new Exception(string.Format("File loaded was not of type RIFF! : \"{0}\"", new string(Encoding.ASCII.GetChars(System.BitConverter.GetBytes(this.RIFF)))));
                }

                RIFFBlockSize = br.ReadUInt32();
                RIFFBlockType = br.ReadUInt32();

                if (RIFFBlockType != iRIFFType)
                {
                    br.BaseStream.Close();
                    br.Close();
                    throw new Exception(string.Format("RIFF Block type not known! : \"{0}\"", new string(Encoding.ASCII.GetChars(System.BitConverter.GetBytes(this.RIFFBlockType)))));
                }

                wfBlockType = br.ReadUInt32();

                if (wfBlockType != iWFBlockType)
                {
                    br.BaseStream.Close();
                    br.Close();
                    throw new Exception(string.Format("RIFF Format Block type not known! : \"{0}\"", new string(Encoding.ASCII.GetChars(System.BitConverter.GetBytes(this.wfBlockType)))));
                }

                // The block size is read but not used to skip bytes, so a format block longer than
                // 16 bytes, or any chunk before data, fails the data tag check.
                wfBlockSize = br.ReadUInt32();

                wfFormatTag = br.ReadUInt16();

                if (wfFormatTag != iWFFormatTag)
                {
                    br.BaseStream.Close();
                    br.Close();
                    throw new Exception(string.Format("Audio Format invalid! : \"{0}\", Needs to be of type PCM (pulse-code modulation; non-compressed format) : [{1}]", (new string(Encoding.ASCII.GetChars(System.BitConverter.GetBytes(this.wfFormatTag)))),
                        (new string(Encoding.ASCII.GetChars(System.BitConverter.GetBytes(iWFFormatTag))))));
                }

                wfChannels = br.ReadUInt16();
                wfSamplesPerSec = br.ReadUInt32();
                wfAvgBytesPerSec = br.ReadUInt32();
                wfBlockAlign = br.ReadUInt16();
                wfBitsPerSample = br.ReadUInt16();
                DATABlockType = br.ReadUInt32();

                if (DATABlockType != iDataBlockType)
                {
                    br.BaseStream.Close();
                    br.Close();
                    throw new Exception(string.Format("RIFF Data Block type not known! : \"{0}\"", new string(Encoding.ASCII.GetChars(System.BitConverter.GetBytes(this.DATABlockType)))));
                }

                DATABlockSize = br.ReadUInt32();
                // ReadBytes returns fewer bytes if the file ends early, so wfSoundData can be
                // shorter than DATABlockSize.
                wfSoundData = br.ReadBytes((int)DATABlockSize);

                br.BaseStream.Close();
                br.Close();

                b = true;
            }
            catch (Exception e)
            {
                // Fields read before the failure keep their new values, so after a false result
                // the object can hold a mix of old and new header data.
                MBox.ErrorBox(string.Format("There was an unexpected error while importing the Wav File : \"{0}\"", e.Message));
                b = false;
            }
            finally
            {
                if (br != null) { br.Close(); }
            }


            return b;
        }
        /// <summary>
        /// Writes the stored fields in the same order as WavFile's header. BinaryWriter writes
        /// little-endian, and FileMode.Create replaces any existing file.
        /// </summary>
        public bool Save(string fname)
        {
            bool b = true;

            FileStream fs = null;
            BinaryWriter w = null;

            try
            {
                fs = new FileStream(fname, FileMode.Create, FileAccess.Write);
                w = new BinaryWriter(fs);
                w.Write(this.RIFF);
                w.Write(RIFFBlockSize);
                w.Write(RIFFBlockType);
                w.Write(wfBlockType);
                w.Write(wfBlockSize);
                w.Write(wfFormatTag);
                w.Write(wfChannels);
                w.Write(wfSamplesPerSec);
                w.Write(wfAvgBytesPerSec);
                w.Write(wfBlockAlign);
                w.Write(wfBitsPerSample);
                w.Write(this.DATABlockType);
                // The data size written is the actual sample count, as a 4-byte int, rather than
                // DATABlockSize. RIFFBlockSize, by contrast, is written as stored.
                w.Write(this.wfSoundData.Length);
                w.Write(wfSoundData);

                w.Close();
                fs.Close();
            }
            catch (Exception e)
            {
                // Any partly written file is left on disk when this returns false.
                MBox.ErrorBox(string.Format("There was an error while saving a WAV file : \"{0}\"", e.Message));
                b = false;
            }
            finally
            {
                if (w != null) { w.Close(); }
                if (fs != null) { fs.Close(); }
            }

            return b;
        }

        /// <summary>
        /// After a successful Load this is always 1, because Load rejects other format tags. Both
        /// constructors also set it to 1.
        /// </summary>
        public uint CompressionType { get { return wfFormatTag; } }
    }
}
