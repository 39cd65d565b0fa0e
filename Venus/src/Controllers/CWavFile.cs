/*
 * Reads PCM sample bytes out of a RIFF WAVE file. Open parses the fixed-offset header into
 * m_Header and rejects files whose RIFF, WAVE or fmt fields are missing or zero. It then walks the
 * chunks after fmt until it finds the data chunk, and leaves the stream at that chunk's first
 * byte. Read returns bytes only up to m_DataEnd, which is the end of the data chunk or of the
 * file, whichever comes first, and GetWaveInfo copies the parsed format into a DirectSound
 * WaveFormat. The expected order is Open, then GetWaveInfo and Read, then Close; a null m_Fs is
 * the closed state that Open, Read and IsOpen all test.
 */
using System;
using System.IO;

namespace Venus.Controllers
{
    /// <summary>
    /// Waveファイル読み込みクラス
    /// </summary>
    public class CWavFile
    {
        /// <summary>
        /// Null while closed. Open refuses to run while it is set, and both Close and any read
        /// failure set it back to null.
        /// </summary>
        private FileStream m_Fs;
        private WAVFILEHEADER m_Header;
        /// <summary>
        /// Absolute file offset where Read stops. During Open it is first the whole file length and
        /// then the end of the data chunk.
        /// </summary>
        private long m_DataEnd;

        /// <summary>
        /// ファイルオープン
        /// </summary>
        /// <param name="file_name">ファイルパ</param>
        /// <returns>正常/異常</returns>
        public bool Open(string file_name)
        {
            // An instance holds one file at a time, so a second Open without a Close fails instead
            // of replacing the stream.
            if (m_Fs != null)
            {
                return false;
            }
            if (file_name == "")
            {
                return false;
            }
            try
            {
                m_Fs = new FileStream(file_name, FileMode.Open, FileAccess.Read);
                // Read limits itself to m_DataEnd, so it has to cover the whole file before the
                // header is read through Read below.
                m_DataEnd = m_Fs.Length;

                //ヘッダー読み込み
                byte[] data;
                // The header, including an extended fmt chunk, must fit in these 256 bytes.
                data = new byte[256];
                int read;
                read = Read(data);
                if (read == 0)
                {
                    throw new Exception();
                }
                LoadHeader(data);

                //ヘッダチェック
                if (m_Header.RiffId != "RIFF"
                    || m_Header.FileType != "WAVE"
                    || m_Header.FileSize <= 32)
                {
                    throw new Exception();
                }
                if (m_Header.FormatId != "fmt "
                    || m_Header.Channels == 0
                    || m_Header.SamplesPerSec == 0
                    || m_Header.AvgBytesPerSec == 0
                    || m_Header.BlockAlign == 0
                    || m_Header.BitsPerSample == 0
                    || m_Header.FormatSize < 16)
                {
                    throw new Exception();
                }

                //データ位置を探す
                int p;
                // FormatSize + 20 is the byte after the fmt chunk. For example, FormatSize 16
                // gives 36, where the next chunk's id starts. Chunks other than data are skipped.
                p = m_Header.FormatSize + 20 + (m_Header.FormatSize & 1);
                string chunk_id;
                int chunk_size;
                byte[] chunk = new byte[8];
                // The data length is limited by the data chunk size.
                while (true)
                {
                    // Each pass reads the 8-byte chunk header at p: a four-character id followed
                    // by a little-endian size.
                    m_Fs.Seek(p, SeekOrigin.Begin);
                    if (m_Fs.Read(chunk, 0, 8) != 8)
                    {
                        throw new Exception();
                    }
                    chunk_id = GetFCC(chunk, 0);
                    chunk_size = GetDWORD(chunk, 4);
                    if (chunk_id == "data")
                    {
                        break;
                    }
                    // GetDWORD turns sizes of 0x80000000 and above into negative ints. Stepping by
                    // such a size would move p backwards, so a chunk like that ends the search
                    // with a failure.
                    if (chunk_size < 0)
                    {
                        throw new Exception();
                    }
                    // Chunks are padded to an even length, so an odd size adds one byte: a 5-byte
                    // chunk at 36 moves p to 36 + 8 + 5 + 1 = 50.
                    p = p + 8 + chunk_size + (chunk_size & 1);
                }
                // The cast reads the signed size back as unsigned, so a data size of 0xFFFFFFFF
                // becomes 4294967295 and the file length wins the Math.Min. With the data header
                // at 36 and a size of 1000, Read stops at offset 1044.
                m_DataEnd = Math.Min(m_Fs.Length, p + 8 + (long)(uint)chunk_size);

                //ファイルサイズチェック
                if (m_Fs.Length <= p)
                {
                    throw new Exception();
                }
                // Skips the 8-byte data header so that the first Read returns the first sample
                // byte.
                m_Fs.Seek(p + 8, SeekOrigin.Begin);

                return true;
            }
            catch (Exception)
            {
                // Every failure lands here, including the header checks above, and closes the
                // stream so that Open can be called again.
                Close();
                return false;
            }
        }

        /// <summary>
        /// ファイルクローズ
        /// </summary>
        public void Close()
        {
            if (m_Fs != null)
            {
                m_Fs.Close();
                m_Fs = null;
            }
        }

        /// <summary>
        /// データ読み込み
        /// </summary>
        /// <param name="data">データ格納先</param>
        /// <returns>読み込みバイト数</returns>
        public int Read(byte[] data)
        {
            if (m_Fs == null)
            {
                return 0;
            }
            try
            {
                // Counts the bytes left before m_DataEnd, so chunks that follow the data chunk are
                // never returned. With 100 bytes left and a 256-byte buffer, at most 100 are read.
                long remain = m_DataEnd - m_Fs.Position;
                if (remain <= 0)
                {
                    return 0;
                }
                return m_Fs.Read(data, 0, (int)Math.Min(data.Length, remain));
            }
            catch (System.Exception)
            {
                // An I/O error closes the file, so IsOpen turns false and later Reads return 0.
                Close();
                return 0;
            }
        }

        /// <summary>
        /// オープンチェック
        /// </summary>
        /// <returns>オープン中/このオープン前</returns>
        public bool IsOpen()
        {
            if (m_Fs == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// WAVEヘッダ情報取得
        /// </summary>
        /// <param name="wf">格納先フォーマット</param>
        public void GetWaveInfo(ref Microsoft.DirectX.DirectSound.WaveFormat wf)
        {
            // Meaningful only after a successful Open, since the values are the ones LoadHeader
            // stored. The format tag is always set to PCM.
            wf.AverageBytesPerSecond = m_Header.AvgBytesPerSec;
            wf.SamplesPerSecond = m_Header.SamplesPerSec;
            wf.BitsPerSample = m_Header.BitsPerSample;
            wf.BlockAlign = m_Header.BlockAlign;
            wf.Channels = m_Header.Channels;
            wf.FormatTag = Microsoft.DirectX.DirectSound.WaveFormatTag.Pcm;
        }
        /// <summary>
        /// ファイル情報読み込み
        /// </summary>
        /// <param name="data">読み込み先データ</param>
        private void LoadHeader(byte[] data)
        {
            // Uses the canonical layout, with the fmt chunk directly after the WAVE id: the fmt id
            // is at 12, its size at 16 and its fields from 20 to 35.
            m_Header.RiffId = GetFCC(data, 0);
            m_Header.FileSize = GetDWORD(data, 4);
            m_Header.FileType = GetFCC(data, 8);
            m_Header.FormatId = GetFCC(data, 12);
            m_Header.FormatSize = GetDWORD(data, 16);
            m_Header.FormatType = GetWORD(data, 20);
            m_Header.Channels = GetWORD(data, 22);
            m_Header.SamplesPerSec = GetDWORD(data, 24);
            m_Header.AvgBytesPerSec = GetDWORD(data, 28);
            m_Header.BlockAlign = GetWORD(data, 32);
            m_Header.BitsPerSample = GetWORD(data, 34);
        }
        /// <summary>
        /// WORD型の情報取得
        /// </summary>
        /// <param name="data">データ取得元</param>
        /// <param name="index">検索基準バイト数</param>
        /// <returns>WORD型情報</returns>
        private short GetWORD(byte[] data, int index)
        {
            int work;
            // Little-endian: bytes 0x10 0x00 give 16. Values above 32767 wrap to negative in the
            // short.
            work = data[index + 1];
            work = (work * 256) + data[index];
            return (short)(work);
        }
        /// <summary>
        /// DWROD型の情報取得
        /// </summary>
        /// <param name="data">データ取得元</param>
        /// <param name="index">検索基準バイト数</param>
        /// <returns>DWORD型情報</returns>
        private int GetDWORD(byte[] data, int index)
        {
            int ret;
            // Little-endian, built from the highest byte down: bytes 0x10 0x00 0x00 0x00 give 16.
            ret = data[index + 3];
            ret = (ret * 256) + data[index + 2];
            ret = (ret * 256) + data[index + 1];
            ret = (ret * 256) + data[index];
            return ret;
        }
        /// <summary>
        /// チャンクのId情報取得
        /// </summary>
        /// <param name="data">データ取得元</param>
        /// <param name="index">検索基準バイト数</param>
        /// <returns>Id情報</returns>
        private string GetFCC(byte[] data, int index)
        {
            // Each byte becomes one char, so the bytes of "RIFF" yield that string for the
            // comparisons in Open.
            string ret = "";
            for (int i = 0; i < 4; i++)
            {
                ret = ret + (char)data[index + i];
            }
            return ret;
        }
    }
}
