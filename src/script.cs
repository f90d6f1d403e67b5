/*
 * Runs a console speed-test program once at startup and writes its download and upload figures to
 * two text files. Both files are first set to "0", then the program's captured output is split
 * into lines and fixed positions three to eight are parsed into a dictionary. Only the first word
 * of the download and upload values is written back. The finally block disposes the process and
 * quits the application whether parsing succeeds or throws.
 */
using UnityEngine;
using System.IO;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
public class script : MonoBehaviour
{
    private string path_download = "c:\\OBSCommand\\download.txt";
    private string path_upload = "c:\\OBSCommand\\upload.txt";
    void Start()
    {
        // Resetting first means a failed run leaves "0" rather than an earlier reading.
        File.WriteAllText(path_download, "0");
        File.WriteAllText(path_upload, "0");
        Dictionary<string, string> Speed = GetInternetSpeedInfo();
        if (Speed != null)
        {
            // Taking the first space-separated word keeps only the number, e.g. "93.45 Mbps"
            // becomes "93.45".
            File.WriteAllText(path_download, Speed["Download"].Split(' ')[0]);
            File.WriteAllText(path_upload, Speed["Upload"].Split(' ')[0]);
        }
    }
    public Dictionary<string, string> GetInternetSpeedInfo()
    {
        Dictionary<string, string> InternetInfoList = null;
        Process speedtestProcess = null;
        try
        {
            speedtestProcess = new Process();
            InternetInfoList = new Dictionary<string, string>();
            speedtestProcess.StartInfo.UseShellExecute = false;
            speedtestProcess.StartInfo.RedirectStandardOutput = true;
            speedtestProcess.StartInfo.CreateNoWindow = true;
            speedtestProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            speedtestProcess.StartInfo.FileName = "C:\\OBSCommand\\speedtest.exe";
            speedtestProcess.Start();
            // Output is read to the end before WaitForExit, so the child cannot stall on a full
            // output pipe.
            string output = speedtestProcess.StandardOutput.ReadToEnd();
            speedtestProcess.WaitForExit();
            List<string> ResultValues = output.Split('\n').ToList();
            // Split(':')[1] keeps only the text between the first and second colon, and a line
            // without a colon throws.
            InternetInfoList["server"] = ResultValues[3].Split(':')[1].Trim();
            InternetInfoList["ISP"] = ResultValues[4].Split(':')[1].Trim();
            InternetInfoList["Latency"] = ResultValues[5].Split(':')[1].Trim();
            InternetInfoList["Download"] = ResultValues[6].Replace("Download:", "").Trim();
            InternetInfoList["Upload"] = ResultValues[7].Replace("Upload:", "").Trim();
            InternetInfoList["PacketLoss"] = ResultValues[8].Split(':')[1].Trim();
            
            return InternetInfoList;
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            if (speedtestProcess != null)
            {
                speedtestProcess.Dispose();
                speedtestProcess.Close();
                // Quit runs here even after an exception.
                Application.Quit();
            }
        }
    }
}
