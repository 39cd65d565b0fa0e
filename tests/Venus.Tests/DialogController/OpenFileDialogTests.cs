/*
 * Tests ExtendOpenFileDialogBase's FileOpenProc, which takes a list of chosen paths and keeps only
 * the readable WAV files. The paths and names it kept are left in SelectedFilePath and
 * SelectedFileName, and every rejected file is named in the message passed by ref. WriteWav builds
 * one second of silent 16-bit mono PCM at a given rate, so a test can choose a rate that passes or
 * one that is refused.
 */
using System;
using System.IO;
using VenusCore.Gears.Project;
using VenusDialogController;
using Xunit;

namespace Venus.Tests.DialogController
{
    /// <summary>
    /// The open dialog's filter: of the chosen files it keeps only the WAV files it can read and
    /// reports the others by name.
    /// </summary>
    public class OpenFileDialogTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so TestApp.Start runs before every test here.
        /// </summary>
        public OpenFileDialogTests() { TestApp.Start(); }

        // 16-bit mono PCM of silence.
        static string WriteWav(string name, int rate)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // This is the standard RIFF/WAVE header. The RIFF size is 36 header bytes after it
                // plus the data size. The fmt chunk is 16 bytes long.
                w.Write("RIFF".ToCharArray()); w.Write(36 + rate * 2); w.Write("WAVEfmt ".ToCharArray()); w.Write(16);
                // In order: PCM format 1, one channel, the sample rate, a byte rate of rate × 2, a
                // block align of 2 bytes, and 16 bits per sample.
                w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
                // The data chunk holds rate × 2 zero bytes, which is one second of silence; for
                // example, 96000 bytes at 48000 Hz.
                w.Write("data".ToCharArray()); w.Write(rate * 2); w.Write(new byte[rate * 2]);
            }
            return path;
        }

        [Fact]
        public void FilterKeepsOnlyTheWavFiles()
        {
            string wav = WriteWav("ok.wav", 48000);
            // The text file has a .wav extension but no RIFF header, so it must be rejected by its
            // content and not its name.
            string text = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "text.wav");
            File.WriteAllText(text, "not a wave file");
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "gone.wav");

            var dialog = ExtendOpenFileDialogBase.GetInstance(true, true);
            string message = string.Empty;
            // Order matters: the valid file sits between two bad ones, and it is still the only
            // one kept.
            dialog.FileOpenProc(new[] { text, wav, missing }, ReadMode.Head, ref message);

            Assert.Equal(new[] { wav }, dialog.SelectedFilePath);
            Assert.Equal(new[] { Path.GetFileName(wav) }, dialog.SelectedFileName);
            Assert.Equal(ReadMode.Head, dialog.FileReadMode);
            Assert.Contains(Path.GetFileName(text), message);
            Assert.Contains(Path.GetFileName(missing), message);
        }

        [Fact]
        public void FilterRefusesAWavFileOfAnUnsupportedRate()
        {
            string wav = WriteWav("cd.wav", 44100);

            var dialog = ExtendOpenFileDialogBase.GetInstance(false, false);
            string message = string.Empty;
            dialog.FileOpenProc(new[] { wav }, ReadMode.All, ref message);

            Assert.Empty(dialog.SelectedFilePath);
            // The 44100 Hz file is well formed, yet the test expects it to be dropped and named in
            // the message.
            Assert.Contains(Path.GetFileName(wav), message);
        }
    }
}
