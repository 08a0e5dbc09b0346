/*
 * Converts a job folder into one Gerber file per chosen layer by calling a native library through
 * P/Invoke. Init reads the output folder from settings and initializes the library until it
 * reports 0. SetOdbPath records the job folder and takes the job name from its last path segment.
 * It then loads the job through the library, which writes an info text file, and parses step and
 * layer names from that file. The caller then sets CurrentStep and SelectedLayerNames, and
 * OdbToGerber exports each selected layer, reporting progress through the BackgroundWorker passed
 * as sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;

namespace Odb2Gbr.Model
{
    public class Odb2GbrModel
    {

        //存放libpath
        public const string LibraryFile = "D:\\EZCAM\\dallerel\\iolib_odb2gbr\\1.1\\ezcam_IOlib_odb2gbr64.dll";
        /// <summary>
        /// Read once from settings when the class is first used. It is passed with its length to
        /// the native initializer, and StartService uses it as the base folder.
        /// </summary>
        public static string LibraryPath = Properties.Settings.Default.LibraryPath;

        //jobinfopath地址
        private string jobInfoPath;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="libPath">lib路径</param>
        /// <param name="libPath_length">lib路徑長度</param>
        /// <returns></returns>
        [DllImport(LibraryFile, EntryPoint = "ezcam_IOlib_Initial")]
        public static extern int EzCam_Init(
            [MarshalAs(UnmanagedType.LPStr)] string libPath,
            int libPath_length);

        /// <summary>
        /// 動態顯示料號函式庫 載入料號
        /// </summary>
        /// <param name="jobname"></param>
        /// <param name="jobname_length"></param>
        /// <param name="jobinfopath"></param>
        /// <param name="jobinfopath_length"></param>
        /// <returns></returns>
        [DllImport(LibraryFile, EntryPoint = "ezcam_IOlib_LoadJob")]
        public static extern int EzCam_loadJob(
            [MarshalAs(UnmanagedType.LPStr)]string jobname,
            int jobname_length,
            [MarshalAs(UnmanagedType.LPStr)]string jobinfopath,
            int jobinfopath_length);

        /// <summary>
        /// 輸出Gerber
        /// </summary>
        /// <param name="StepName"></param>
        /// <param name="StepNameLength"></param>
        /// <param name="LAYER"></param>
        /// <param name="LayerNameLength"></param>
        /// <param name="OutPutFileName"></param>
        /// <param name="OutPutPathLength"></param>
        /// <param name="IOLIB_UNITS"></param>
        /// <param name="NF1"></param>
        /// <param name="NF2"></param>
        /// <param name="IOLIB_ZEROES"></param>
        /// <param name="IOLIB_COORD"></param>
        /// <param name="IOLIB_SURF"></param>
        /// <param name="SURF_OVERLAP"></param>
        /// <param name="MIN_BRUSH"></param>
        /// <param name="RESIZE_VAL"></param>
        /// <param name="ANGLE"></param>
        /// <param name="MIRROR"></param>
        /// <param name="X_OFFSET"></param>
        /// <param name="Y_OFFSET"></param>
        /// <param name="X_ANCHOR"></param>
        /// <param name="Y_ANCHOR"></param>
        /// <param name="X_SCALE"></param>
        /// <param name="Y_SCALE"></param>
        /// <param name="DO_UNION"></param>
        /// <returns></returns>
        [DllImport(LibraryFile, EntryPoint = "ezcam_IOlib_OutputGerber")]
        public static extern int EzCam_OutputGbr(
            [MarshalAs(UnmanagedType.LPStr)] string StepName,
            int StepNameLength,
            [MarshalAs(UnmanagedType.LPStr)] string LAYER,
            int LayerNameLength,
            [MarshalAs(UnmanagedType.LPStr)] string OutPutFileName,
            int OutPutPathLength,
            //以下欄位沒有使用輸入0 或是任意值
            int IOLIB_UNITS,    //mm = IOLIB_UNITS_MM()  or inch = IOLIB_UNITS_INCH()  
            int NF1,
            int NF2,
            int IOLIB_ZEROES,
            int IOLIB_COORD,
            int IOLIB_SURF,
            double SURF_OVERLAP,
            double MIN_BRUSH,
            double RESIZE_VAL,
            double ANGLE,
            int MIRROR,
            double X_OFFSET,
            double Y_OFFSET,
            double X_ANCHOR,
            double Y_ANCHOR,
            double X_SCALE,
            double Y_SCALE,
            int DO_UNION);

        /// <summary>
        /// These parameterless imports return the library's own codes for units, zero handling,
        /// coordinate mode and surface mode, so OdbToGerber asks for them instead of hard-coding
        /// integers.
        /// </summary>
        [DllImport(LibraryFile)]
        public static extern int IOLIB_UNITS_INCH();

        [DllImport(LibraryFile)]
        public static extern int IOLIB_UNITS_MM();

        [DllImport(LibraryFile)]
        public static extern int IOLIB_ZEROES_NONE();

        [DllImport(LibraryFile)]
        public static extern int IOLIB_ZEROES_LEADING();

        [DllImport(LibraryFile)]
        public static extern int IOLIB_ZEROES_TRAILING();

        [DllImport(LibraryFile)]
        public static extern int IOLIB_COORD_ABS();

        [DllImport(LibraryFile)]
        public static extern int IOLIB_COORD_INC();

        [DllImport(LibraryFile)]
        public static extern int IOLIB_SURF_CONTOUR();

        [DllImport(LibraryFile)]
        public static extern int IOLIB_SURF_FILL();
      
        /// <summary>
        /// 初始化状態
        /// </summary>
        public int initStatus { get; set; }

        /// <summary>
        /// odb位置
        /// </summary>
        public string OdbPath { get; set; }

        /// <summary>
        /// Odb文件夹名
        /// </summary>
        public string OdbFileName { get; set; }

        /// <summary>
        /// 目前Step名
        /// </summary>
        public string CurrentStep { get; set; }

        /// <summary>
        /// jobinfo讀取到的Step名
        /// </summary>
        public List<string> Steps { get; set; }

        /// <summary>
        /// jobinfo讀取到的Layer名
        /// </summary>
        public List<string> LayerNames { get; set; }

        /// <summary>
        /// Layers to export, processed in list order, with each position reported as progress. The
        /// constructor creates it, so Clear and OdbToGerber can rely on it being non-null unless it
        /// is reassigned.
        /// </summary>
        public List<string> SelectedLayerNames {get;set;}

        /// <summary>
        /// Gbr檔輸出位置
        /// </summary>
        public string OutputPath { get; set; }

        /// <summary>
        /// ModelInit
        /// </summary>
        public Odb2GbrModel()
        {
            // -1 marks the library as not yet initialized, so the first Init call reaches the
            // native initializer.
            initStatus = -1;
            SelectedLayerNames = new List<string>();
        }

        /// <summary>
        /// 清除已選Layer
        /// </summary>
        public void Clear()
        {
            SelectedLayerNames.Clear();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // OutputPath is refreshed on every call, even after a successful initialization. Init
            // must run before SetOdbPath because init_system combines this path.
            OutputPath = Properties.Settings.Default.OutputPath;
            // Only 0 counts as success: after a failure, the next Init call retries, and after
            // success, repeated calls skip the native call.
            if (initStatus != 0)
            {
                initStatus = EzCam_Init(LibraryPath,
                                        LibraryPath.Length);

              
            }

         
        }

        /// <summary>
        /// 設定Path
        /// </summary>
        /// <param name="foldPath"></param>
        public void SetOdbPath(string foldPath)
        {
            // A path ending in the separator makes the last element empty, so OdbFileName has
            // length 0 and the job is not loaded.
            var pathList = foldPath.Split(Path.DirectorySeparatorChar);
            OdbPath = foldPath;
            OdbFileName = pathList.Last();
            try
            {
                // When the name has 2 characters or fewer nothing is loaded, and Steps and
                // LayerNames keep whatever the previous job left.
                if (OdbFileName.Length > 2)
                {
                    init_system();
                }
            }
            catch (Exception)
            {
                throw;
            }
           
        }

        /// <summary>
        /// 初始化系統
        /// </summary>
        private void init_system()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            // The -99 sentinel stays if the native call throws, so the check below treats that
            // case as a failed load.
            int status = -99;
            // The info file and the Gerber output share one folder. For example, job "abc" gives
            // OutputPath\abc\abc_info.txt and later OutputPath\abc\<layer>.gbr.
            jobInfoPath = Path.Combine(OutputPath, OdbFileName, OdbFileName + "_info.txt");
            string OutputPath_custom = Path.Combine(OutputPath, OdbFileName);
            // Both folders must exist before the native load runs, because it writes the info file
            // into the job folder.
            if (!Directory.Exists(OutputPath))
            {
                Directory.CreateDirectory(OutputPath);
            }

            if (!Directory.Exists(OutputPath_custom))
            {
                Directory.CreateDirectory(OutputPath_custom);
            }
            try
            {
                try
                {
                    status = EzCam_loadJob(
                                   OdbPath,
                                   OdbPath.Length,
                                   jobInfoPath,
                                   jobInfoPath.Length);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

                // On failure both lists are set to null, so callers cannot mistake the previous
                // job's names for this one's.
                if (status != 0)
                {
                    Console.WriteLine("料號不存在");
                    Steps = null;
                    LayerNames = null;
                    return;
                }

                Console.WriteLine("料号载入完成,抓到料号资讯");
                // Parsing only happens after a successful load, because the info file is produced
                // by that load.
                GetInformation(jobInfoPath);
                sw.Stop();
                Console.WriteLine(string.Format("初始化耗时:{0}", sw.ElapsedMilliseconds));
            }
           
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
           

        }

        /// <summary>
        /// 取得jobinfo相關訊息
        /// </summary>
        /// <param name="jobinfopath"></param>
        private void GetInformation(string jobinfopath)
        {
            // The info file is read from disk twice, once for each list.
            Steps = GetNameList("step", jobinfopath);
            LayerNames = GetNameList("layer", jobinfopath);
            Console.WriteLine("抓取step成功");
            Console.WriteLine("抓取Layer成功");
        }

        /// <summary>
        /// 取得StepOrLayer名
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="filepath"></param>
        /// <returns></returns>
        private List<string> GetNameList(string Name, string filepath)
        {
            // A line-based state machine: readStatus changes only on an exact, untrimmed "STEP {"
            // or "LAYER {" line and stays until the other marker appears. For example, lines "STEP
            // {", "NAME=pcb", "}", "LAYER {", "NAME=top" give steps [pcb] and layers [top]. NAME=
            // lines before any marker are ignored, and any Name other than "step" reads layers.
            List<string> list = new List<string>();
            var readStatus = "";
            foreach (var item in File.ReadAllLines(filepath))
            {
                if (item == "STEP {")
                {
                    readStatus = "stepstart";
                }
                else if(item == "LAYER {")
                {
                    readStatus = "layerstart";
                }
                if (Name == "step")
                {
                    // A length over 5 requires at least one character after "NAME=". Replace
                    // removes every occurrence, so "NAME=A_NAME=B" yields "A_B".
                    if (item.Trim().Length > 5 && item.Trim().Substring(0, 5) == "NAME=" && (readStatus == "stepstart"))
                    {
                        list.Add(item.Trim().Replace("NAME=", ""));

                    }
                }
                else
                {
                    if (item.Trim().Length > 5 && item.Trim().Substring(0, 5) == "NAME=" && (readStatus == "layerstart"))
                    {
                        list.Add(item.Trim().Replace("NAME=", ""));

                    }

                }
            }
            return list;
        }


        /// <summary>
        /// 轉換
        /// </summary>
        /// <param name="sender"></param>
        /// <returns>第一個出錯Layer的狀態碼,全部成功為0</returns>
        public int OdbToGerber(Object sender)
        {
            // If SelectedLayerNames is empty the loop never runs, so -99 is returned and logged as
            // an error.
            int gbrstatus = -99;
            Stopwatch totalSt = new Stopwatch();
            Stopwatch singleT = new Stopwatch();
            totalSt.Start();

            try
            {
              
                int layerIDX = 0;

                foreach (var item in SelectedLayerNames)
                {
                    string GbrOutputPath = Path.Combine(OutputPath, OdbFileName, item + ".gbr");
                    singleT.Reset();
                    singleT.Start();
                    // Arguments are positional in the import's order: step, layer and output path
                    // each with their lengths, then inch units, NF1 2, NF2 6, leading zeros,
                    // absolute coordinates, contour surfaces and the fixed numeric options. If
                    // CurrentStep is null, this line throws, and the catch below handles it.
                    int status = EzCam_OutputGbr(CurrentStep, CurrentStep.Length,
                                                item, item.Length, GbrOutputPath, GbrOutputPath.Length,
                                                IOLIB_UNITS_INCH(), 2, 6, IOLIB_ZEROES_LEADING(),
                                                IOLIB_COORD_ABS(), IOLIB_SURF_CONTOUR(),
                                                0.0001, 24.5, 0.0, 0.0, 0, 0, 0.0,
                                                1.0, 1.0, 1.0, 1.0, 0);
                    // Keeps the first nonzero status: the first layer always sets it, and later
                    // layers overwrite it only while it is still 0. Statuses 0, 3, 5 give 0, then
                    // 3, and it stays 3.
                    if (layerIDX == 0 || gbrstatus == 0)
                    {
                        gbrstatus = status;
                    }

                    // The progress call after this reports the zero-based layer index and then
                    // increments it, so the first layer reports 0.
                    singleT.Stop();
                    Console.WriteLine("单层用时:" + singleT.ElapsedMilliseconds);
                    (sender as BackgroundWorker).ReportProgress(layerIDX++);

                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // An exception after all earlier layers succeeded turns 0 into -99, while an
                // earlier nonzero status is kept.
                if (gbrstatus == 0)
                {
                    gbrstatus = -99;
                }
            }
            
            Console.WriteLine("輸出gbr結果狀態碼:" + gbrstatus);
            totalSt.Stop();
            Console.WriteLine("总用時: " + totalSt.ElapsedMilliseconds);
            Console.WriteLine("共" + SelectedLayerNames.Count + "層");
            if (gbrstatus != 0)
            {
                Console.WriteLine("輸出料號出錯");
            }
            // 0 means every selected layer was exported; otherwise this is the first failing code
            // or -99.
            return gbrstatus;
        }

        /// <summary>
        /// Launches the helper executable from the "1.1" subfolder of LibraryPath without a window
        /// and without waiting for it. Any exception from a missing file or a failed start is
        /// swallowed.
        /// </summary>
        public static void StartService()
        {
            try
            {
                Process p = new Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.FileName = Path.Combine(Odb2GbrModel.LibraryPath, "1.1", "ezServerd.exe");
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                p.StartInfo.RedirectStandardOutput = false;
                p.Start();
            }
            catch (Exception)
            {
            }
        }


       
    }
}
