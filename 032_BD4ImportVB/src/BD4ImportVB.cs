/*
 * Reads binary files through the Visual Basic numbered-file API and reports the operating system
 * name. Each method gets a free file number, opens the file in binary read mode, reads, and closes
 * it again. LineCount reads only the leading integer header. BINFileOpen skips that header and
 * copies four-field records into caller-supplied arrays. GetFile returns the whole file as one
 * string.
 */
using System;
using Microsoft.VisualBasic;


namespace BD4ImportVB
{
    public class Import
    {
        /// <summary>
        /// dataArray must already hold four inner arrays, each at least as long as the record
        /// count, because record i is written to index i of each. Returns true once EOF is reached;
        /// failures surface as exceptions.
        /// </summary>
        public bool BINFileOpen(string fileName, ref object[][] dataArray, int lineCount)
        {
            bool functionReturnValue = false;
            int i = 0;
            functionReturnValue = false;
            object[] lineArray = new object[4];
            int fileNum = Microsoft.VisualBasic.FileSystem.FreeFile();
            Microsoft.VisualBasic.FileSystem.FileOpen(fileNum, fileName, OpenMode.Binary, OpenAccess.Read);
            // Reading the integer at byte 1 moves the position past the header, so the loop starts
            // on the first record.
            Microsoft.VisualBasic.FileSystem.FileGet(fileNum, ref lineCount, 1);
            while (!Microsoft.VisualBasic.FileSystem.EOF(fileNum))
            {
                System.Array lineData = lineArray;
                Microsoft.VisualBasic.FileSystem.FileGet(fileNum, ref lineData);
                lineArray = (object[])lineData;
                dataArray[0][i] = lineArray[0];
                dataArray[1][i] = lineArray[1];
                dataArray[2][i] = lineArray[2];
                dataArray[3][i] = lineArray[3];
                i = i + 1;
            }
            Microsoft.VisualBasic.FileSystem.FileClose(fileNum);
            functionReturnValue = true;
            return functionReturnValue;
        }

        

        public int LineCount(string fileName)
        {
            int functionReturnValue = 0;
            int fileNum = 0;
            int lineCount = 0;

            fileNum = Microsoft.VisualBasic.FileSystem.FreeFile();
            Microsoft.VisualBasic.FileSystem.FileOpen(fileNum, fileName, OpenMode.Binary, OpenAccess.Read);
            // VB file positions are 1-based, so position 1 is the first byte of the file.
            Microsoft.VisualBasic.FileSystem.FileGet(fileNum, ref lineCount, 1);
            Microsoft.VisualBasic.FileSystem.FileClose(fileNum);
            functionReturnValue = lineCount;
            return functionReturnValue;
        }

        public string GetFile(string fileName)
        {
            System.IO.FileInfo fi = default(System.IO.FileInfo);
            int fileSize = 0;


            string functionReturnValue = string.Empty;
            fi = new System.IO.FileInfo(fileName);
            // A file longer than int.MaxValue bytes throws OverflowException here.
            fileSize = checked((int)fi.Length);
            // FileGet reads as many characters as the string already holds, so a 100-byte file
            // yields a 100-character string.
            string tempData = new string(' ', fileSize);
            int fileNum = Microsoft.VisualBasic.FileSystem.FreeFile();
            Microsoft.VisualBasic.FileSystem.FileOpen(fileNum, fileName, OpenMode.Binary, OpenAccess.Read);
            Microsoft.VisualBasic.FileSystem.FileGet(fileNum, ref tempData);
            Microsoft.VisualBasic.FileSystem.FileClose(fileNum);
            functionReturnValue = tempData;
            return functionReturnValue;
        }
    }

    public class OSInfo
    {
        public static string SystemInfo()
        {
            string functionReturnValue = string.Empty;
            string strInfo = default(string);
            strInfo = BD4ImportVB.My.MyProject.Computer.Info.OSFullName;
            functionReturnValue = strInfo;
            return functionReturnValue;
        }
    }

}
