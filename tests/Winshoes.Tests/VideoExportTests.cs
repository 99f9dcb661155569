/*
 * Runs one full export through ExportVideoClass. creerexport opens it at 8×8, one frame is added
 * and arretenregistrvideo ends it; the test then checks that the written file is not empty.
 */
using System;
using System.Drawing;
using System.IO;
using VideoExport;
using Xunit;

namespace Winshoes.Tests
{
    public class VideoExportTests
    {
        [Fact]
        public void CreerexportCreeLeDossierEtEcritLaVideo()
        {
            // The unique temp root and its video subfolder do not exist yet, so creerexport has to
            // create the folder. The finally block removes the root even when an assert fails.
            string racine = Path.Combine(Path.GetTempPath(), "winshoe-export-" + Guid.NewGuid().ToString("N"));
            var lexport = new ExportVideoClass();
            lexport.AdressedelavideoTemp = Path.Combine(racine, "video", "PelderaVidtemp.avi");
            try
            {
                lexport.creerexport(8, 8);
                using (var limage = new Bitmap(8, 8)) lexport.AjoutImageVideo(limage);
                lexport.arretenregistrvideo();

                Assert.True(new FileInfo(lexport.AdressedelavideoTemp).Length > 0);
            }
            finally
            {
                if (Directory.Exists(racine)) Directory.Delete(racine, true);
            }
        }
    }
}
