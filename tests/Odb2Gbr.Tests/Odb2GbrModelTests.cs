/*
 * xUnit tests for Odb2GbrModel. xUnit creates a new instance for each test, so each test gets its
 * own temporary root, which Dispose deletes. MakeJob builds a job folder with a matrix declaring
 * steps pcb and panel and layers top, gnd and bottom. Layer folders are created so that pcb has
 * all three layers and panel has only top. Initialised returns an initialised model that writes
 * under root/output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Odb2Gbr.Model;
using Xunit;

namespace Odb2Gbr.Tests
{
    public class Odb2GbrModelTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format makes the folder name unique, so repeated or parallel runs never
        /// share files.
        /// </summary>
        private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "odb2gbr-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>
        /// 建立料號:Step pcb有三層,panel只有top
        /// </summary>
        private string MakeJob(string name)
        {
            string job = Path.Combine(root, name);
            Directory.CreateDirectory(Path.Combine(job, "matrix"));
            // Steps are listed in COL order and layers in ROW order, which is the order
            // SetOdbPathListsStepsAndLayers expects back.
            File.WriteAllText(Path.Combine(job, "matrix", "matrix"),
                "STEP {\n   COL=1\n   NAME=pcb\n}\n\nSTEP {\n   COL=2\n   NAME=panel\n}\n\n" +
                "LAYER {\n   ROW=1\n   TYPE=SIGNAL\n   NAME=top\n   OLD_NAME=\n}\n\n" +
                "LAYER {\n   ROW=2\n   TYPE=POWER_GROUND\n   NAME=gnd\n}\n\n" +
                "LAYER {\n   ROW=3\n   TYPE=SIGNAL\n   NAME=bottom\n}\n");
            // Panel gets no gnd or bottom folder, and the skip test relies on that gap.
            foreach (var layer in new[] { "pcb/layers/top", "pcb/layers/gnd", "pcb/layers/bottom", "panel/layers/top" })
            {
                Directory.CreateDirectory(Path.Combine(job, "steps", layer));
            }
            return job;
        }

        private Odb2GbrModel Initialised()
        {
            var model = new Odb2GbrModel();
            model.Init();
            // Results are read from root/output/<job name>.
            model.OutputPath = Path.Combine(root, "output");
            return model;
        }

        [Fact]
        public void StartServiceRunsTheServerUnderLibraryPath()
        {
            string server = Path.Combine(root, "lib", "1.1", "ezServerd.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(server));
            // A shell script that touches "started" beside itself, and chmod makes it executable,
            // so this test needs a Unix-like system with sh and chmod.
            File.WriteAllText(server, "#!/bin/sh\ntouch \"$(dirname \"$0\")/started\"\n");
            Process.Start("chmod", "+x " + server).WaitForExit();
            // LibraryPath is static and ends with a separator, and the server is expected under
            // its "1.1" subfolder.
            Odb2GbrModel.LibraryPath = Path.Combine(root, "lib") + Path.DirectorySeparatorChar;

            Odb2GbrModel.StartService();

            string started = Path.Combine(root, "lib", "1.1", "started");
            // Polls for up to 10 seconds because the server runs as a separate process.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(started), 10000));
        }

        [Fact]
        public void InitSucceeds()
        {
            Assert.Equal(0, Initialised().initStatus);
        }

        [Fact]
        public void SetOdbPathListsStepsAndLayers()
        {
            var model = Initialised();

            model.SetOdbPath(MakeJob("demo"));

            Assert.Equal(new[] { "pcb", "panel" }, model.Steps);
            Assert.Equal(new[] { "top", "gnd", "bottom" }, model.LayerNames);
            // Opening a job also writes <job>_info.txt into output/<job>.
            Assert.True(File.Exists(Path.Combine(root, "output", "demo", "demo_info.txt")));
        }

        [Fact]
        public void SetOdbPathLoadsNothingFromShortNamesOrFoldersThatAreNotJobs()
        {
            var shortName = Initialised();
            // A two-letter job name loads no steps and creates no output folder.
            shortName.SetOdbPath(MakeJob("ab"));
            Assert.Null(shortName.Steps);
            Assert.False(Directory.Exists(Path.Combine(root, "output", "ab")));

            var notJob = Initialised();
            string folder = Path.Combine(root, "notjob");
            Directory.CreateDirectory(folder);
            // A valid job is loaded first, so the assertions show that a later non-job folder
            // clears the steps and layers instead of keeping the old ones.
            notJob.SetOdbPath(MakeJob(Path.Combine("old", "notjob")));
            notJob.SetOdbPath(folder);
            Assert.Null(notJob.Steps);
            Assert.Null(notJob.LayerNames);
        }

        [Fact]
        public void OdbToGerberWritesEachChosenLayerWithProgress()
        {
            var model = Initialised();
            model.SetOdbPath(MakeJob("demo"));
            model.CurrentStep = "pcb";
            model.SelectedLayerNames.Add("top");
            model.SelectedLayerNames.Add("bottom");
            var progress = new List<int>();
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            worker.ProgressChanged += (s, e) => progress.Add(e.ProgressPercentage);

            Assert.Equal(0, model.OdbToGerber(worker));

            // Progress reports the zero-based index of each converted layer: 0 for top and 1 for
            // bottom.
            Assert.Equal(new[] { 0, 1 }, progress);
            foreach (var layer in new[] { "top", "bottom" })
            {
                string gbr = File.ReadAllText(Path.Combine(root, "output", "demo", layer + ".gbr"));
                Assert.Contains("step pcb, layer " + layer, gbr);
            }
        }

        [Fact]
        public void OdbToGerberSkipsLayersTheStepLacksAndClearEmptiesTheChoice()
        {
            var model = Initialised();
            model.SetOdbPath(MakeJob("demo"));
            model.CurrentStep = "pcb";
            model.SelectedLayerNames.Add("gnd");
            // The equality check below confirms Clear removed this first gnd; otherwise the list
            // would be gnd, gnd, top.
            model.Clear();
            model.CurrentStep = "panel";
            model.SelectedLayerNames.Add("gnd");
            model.SelectedLayerNames.Add("top");

            // Panel has no gnd folder, so the status is nonzero, yet top.gbr is still written, so
            // conversion continues past the missing layer.
            Assert.NotEqual(0, model.OdbToGerber(new BackgroundWorker { WorkerReportsProgress = true }));

            Assert.Equal(new[] { "gnd", "top" }, model.SelectedLayerNames);
            Assert.False(File.Exists(Path.Combine(root, "output", "demo", "gnd.gbr")));
            Assert.Contains("step panel, layer top", File.ReadAllText(Path.Combine(root, "output", "demo", "top.gbr")));
        }
    }
}
