/*
 * Updates the running program from a network share. downloadFile copies the first shared file
 * whose name ends with the program's name into a NewRelease folder under the current directory.
 * moveNewFile2Path moves the current executable into OldRelease and copies the new one into its
 * place, since a running file can be moved but not overwritten. UpdateApplication runs these in
 * order and, if the user agrees, Restart starts the new file and closes the main window.
 * ConnectToSharedFolder tries "net use" on the share up to 20 times.
 */
using System;
using System.IO;

namespace 上位机控制程序1.MyTool
{
    class SharedFolderTool
    {
        ///下载路径
        static string downloadPath = @"\\updates.example\下载路径\PCSoftware";
        /// <summary>
        /// 最新文件存到此目录
        /// </summary>
        static string newFolderName = @"\NewRelease";
        /// <summary>
        /// 旧文件存到此目录
        /// </summary>
        static string oldFolderName = @"\OldRelease";
        static string TipFileName = "tip.txt";
        /// <summary>
        /// 连接到共享文件夹
        /// </summary>
        public static bool ConnectToSharedFolder()
        {
            // Exceptions rethrown by connectState end up here and give false, with no further
            // retries.
            try
            {
                bool iswork = false;
                int timeoutCount = 0;
                do
                {
                    // Empty credentials make connectState send only the path, so the connection
                    // uses the current user's logon.
                    iswork = connectState(downloadPath, "", "");
                    timeoutCount++;
                } while (timeoutCount < 20 && iswork == false);
                if (iswork == false)
                {
                    Console.WriteLine("连接远程电脑" + downloadPath + "失败，请检查名称是否正确");
                }
                else
                {
                    Console.WriteLine("连接成功");
                }
                return iswork;
            }
            catch (Exception ex)
            {
                Console.WriteLine(" 出现异常 " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Success is judged only by net.exe writing nothing to standard error; the exit code is
        /// not checked.
        /// </summary>
        static bool connectState(string path, string userName, string passWord)
        {
            bool Flag = false;
            string result = string.Empty;
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            try
            {
                // Credentials are sent only when both name and password are non-blank; one alone
                // is dropped.
                if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(passWord))
                {
                    result = "use \"" + path + "\"";
                }
                else
                {
                    result = "use \"" + path + "\" \"" + passWord + "\" /user:\"" + userName + "\"";
                }
                proc.StartInfo.FileName = "net.exe";
                proc.StartInfo.Arguments = result;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;//由调用程序获取输出信息
                proc.StartInfo.RedirectStandardError = true;//重定向标准错误输出
                proc.StartInfo.CreateNoWindow = true;//不显示程序窗口
                proc.Start();//启动程序
                // Waits in one-second slices until the process has exited, so this call blocks for
                // the whole net.exe run.
                while (!proc.HasExited)
                {
                    proc.WaitForExit(1000);
                }
                string errormsg = proc.StandardError.ReadToEnd();
                proc.StandardError.Close();
                if (string.IsNullOrEmpty(errormsg))
                {
                    Flag = true;
                }
                else
                {
                    //连接失败返回false，由调用处重试
                    Console.WriteLine(errormsg);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                proc.Close();
                proc.Dispose();
            }
            return Flag;
        }
        
        /// <summary>
        /// The match uses EndsWith, so an AppName of "App.exe" also matches "MyApp.exe"; the first
        /// match in GetFiles order wins and overwrites any copy already in NewRelease. Returns
        /// false when the share folder is absent or nothing matches; a copy error propagates before
        /// isget is set.
        /// </summary>
        public static bool downloadFile(string AppName)
        {
            bool isget = false;
            DirectoryInfo TheFolder = new DirectoryInfo(downloadPath);
            if (TheFolder.Exists)
            {
                //遍历文件
                foreach (FileInfo NextFile in TheFolder.GetFiles())
                {
                    Console.WriteLine("---" + NextFile.Name);
                    if (NextFile.Name.EndsWith(AppName))
                    {
                        FileStream FileStreamIn = NextFile.OpenRead();
                        FileStream FileStreamOut = null;
                        try
                        {
                            string newComingFilePath = Environment.CurrentDirectory + newFolderName;
                            if (Directory.Exists(newComingFilePath) == false)
                            {
                                //如果路径为空的  创建路径 
                                Directory.CreateDirectory(newComingFilePath);
                            }
                            FileStreamOut = new FileStream(newComingFilePath + "\\" + NextFile.Name, FileMode.Create);
                            // The buffer holds the whole file, so one read normally suffices and
                            // the loop only covers short reads; a zero-length file gives a zero
                            // buffer, Read returns 0 at once, and an empty copy is created.
                            byte[] buffer = new byte[FileStreamIn.Length];
                            int writeRow;
                            while ((writeRow = FileStreamIn.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                FileStreamOut.Write(buffer, 0, writeRow);
                            }
                            FileStreamIn.Flush();
                            FileStreamOut.Flush();
                        }
                        finally
                        {
                            //出错时也关闭文件，不留下被锁定的文件
                            FileStreamIn.Close();
                            FileStreamOut?.Close();
                        }
                        isget = true;
                        break;
                    }
                }
            }
            return isget;
        
        }
        /// <summary>
        /// Order matters: the old backup is removed, the running file is moved aside, then the new
        /// one is copied in. If the old backup cannot be deleted, a restart message is shown and
        /// nothing has been moved yet.
        /// </summary>
        public static void moveNewFile2Path(string soureFileName, string AppName)
        {
            string oldPath = Environment.CurrentDirectory + oldFolderName;
            if (Directory.Exists(oldPath) == false)
            {
                //如果路径为空的  创建路径 
                Directory.CreateDirectory(oldPath);
            }

            //如果将要替换的那个地方有文件，先将它删除
            if (File.Exists(oldPath + "\\" + AppName))
            {
                try
                {
                    File.Delete(oldPath + "\\" + AppName);
                }
                catch
                {
                    MainWindow.TipMessage(0, "请重新启动");
                    return;
                }
            }
            File.Move(soureFileName, oldPath + "\\" + AppName);//将原有文件先移走
            string newComingFilePath = Environment.CurrentDirectory + newFolderName;
            if (Directory.Exists(newComingFilePath) == false)
            {
                //如果路径为空的  创建路径 
                Directory.CreateDirectory(newComingFilePath);
            }
            // Expects the file downloadFile placed in NewRelease; creating the folder here does
            // not supply the file.
            File.Copy(newComingFilePath + "\\" + AppName, soureFileName, true);//将新文件拷过来

        }
        /// <summary>
        /// The new process is started before the window closes, so both briefly run at once.
        /// </summary>
        public static void Restart(string soureFileName, MainWindow mw)
        {
            System.Diagnostics.Process.Start(soureFileName);
            mw.Close();
        }
        public static void UpdateApplication(MainWindow mw)
        {
            // The target is the executable's folder joined with the resource name plus ".exe":
            // "Tool" in C:\Apps gives C:\Apps\Tool.exe, whatever the running file is called.
            string soureFileName = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            System.Windows.ResourceDictionary rd = System.Windows.Application.Current.Resources.MergedDictionaries[0];
            string AppName = (string)rd["APPName"]+".exe";
            soureFileName = System.IO.Path.GetDirectoryName(soureFileName)+"\\"+AppName;
            // Files are swapped only after a successful download, and a restart happens only if
            // the user confirms.
            if (downloadFile(AppName))
            {
                moveNewFile2Path(soureFileName, AppName);
                //同一文件直接替换文件会提示文件被锁定
                if (MainWindow.Show_isokWindow("更新完成是否重启"))
                {
                    Restart(soureFileName, mw);
                }

            }
        }
    }
}
