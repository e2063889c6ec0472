/*
 * Appends Unity log messages of type Error or Exception to error.log under the persistent data
 * path, and ignores all other log types. Its parameters match Unity's log callback signature. Each
 * entry has a header line with the type, date and time, then the message and the stack trace or a
 * note that there is none. Failures are reported through Debug.LogError rather than thrown.
 */
using System;
using System.Text;
using System.IO;

using UnityEngine;


public static class iOSLogger 
{
    public static void LogErrorToFile(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception)
        {
            try
            {
                string logPath = Application.persistentDataPath + "/error.log";

                if (File.Exists(logPath))
                {
                    FileInfo logFileInfo = new FileInfo(logPath);
                    // Once the file passes 200 MB it is deleted before this entry is appended, so
                    // the new entry starts a fresh file. If the delete fails, the error is logged
                    // and appending still goes ahead.
                    if (logFileInfo.Length > 200 * 1024 * 1024) // 200 MB max allowed size
                    {
                        Debug.Log("Clearing error log because it has reached the max allowed size.");
                        try
                        {
                            File.Delete(logPath);
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("Cannot clear error log\n" + e.Message);
                        }
                    }
                }


                StringBuilder stringBuilder = new StringBuilder();

                stringBuilder.AppendLine(string.Format("---------- {0} on {1} at {2}", type, DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()));
                stringBuilder.AppendLine(condition);
                // A stack trace made only of whitespace is treated as missing.
                if (string.IsNullOrEmpty(stackTrace.Trim()))
                {
                    stringBuilder.AppendLine("No stack trace.");
                    stringBuilder.AppendLine();
                }
                else
                {
                    stringBuilder.AppendLine();
                    stringBuilder.AppendLine("Stack trace:\n" + stackTrace);
                    stringBuilder.AppendLine();
                }


                File.AppendAllText(logPath, stringBuilder.ToString());
            }
            catch (Exception e)
            {
                Debug.LogError("Cannot record error message in error log\n" + e.Message);
            }
        }
    }
}
