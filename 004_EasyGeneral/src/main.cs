using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Diagnostics;
namespace Easy.General
{
  public class MathEasy
  {
    public static double GetDegrees(double dRad)
    {
      // 180/PI * x
      return 180 * dRad / Math.PI;
    }
    public static double GetRadian(double dDegrees)
    {
      // PI/180 * x
      return dDegrees * Math.PI / 180;
    }
  }
  public class General
  {
    /// <summary>
    /// returns date in in the format "yyyy-mm-dd"
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    public static string GetDateString( DateTime dt , string sDelimiter)
    {
      return string.Format("{0}{1}{2:00}{3}{4:00}",dt.Year,sDelimiter,dt.Month,sDelimiter,dt.Day);
    }
    public static string GetCurrentDate(string sDelimiter)
    {
      return GetDateString(DateTime.Now, sDelimiter);
    }

    public static void SetCulture()
    {
      CultureInfo ci = Thread.CurrentThread.CurrentCulture.Clone() as CultureInfo;
      ci.NumberFormat.NumberDecimalSeparator = ".";
      ci.NumberFormat.NumberGroupSeparator = " ";
      Thread.CurrentThread.CurrentCulture = ci;
      Thread.CurrentThread.CurrentUICulture = new CultureInfo("", false);
    }

    /// <summary>
    /// starts a program with a cmdline-arguments-string
    /// </summary>
    /// <param name="sPath"></param>
    /// <param name="sArguments"></param>
    /// <returns></returns>
    public static bool StartProgram(string sPath, string sArguments)
    {
      return StartProgram(sPath, sArguments, true);
    }
    public static bool StartProgram(string sPath, string sArguments, bool bWaitForExit)
    {
      int iExitCode;
      return StartProgram(sPath, sArguments, bWaitForExit,out iExitCode);
    }
    public static bool StartProgram(string sPath, string sArguments, bool bWaitForExit, out int iExitCode)
    {
      #region start programm

      ProcessStartInfo p = new ProcessStartInfo();
      iExitCode = -1;
      if (!File.Exists(sPath))
        return false;
      p.FileName = sPath;
      p.Arguments = sArguments;
      p.WindowStyle = ProcessWindowStyle.Hidden;
      p.UseShellExecute = true;
      Process pr;
      try
      {
        pr = Process.Start(p);
      }
      catch (Exception)
      {
        return false;
      }
      if (bWaitForExit && pr != null)
      {
        pr.WaitForExit();
        iExitCode = pr.ExitCode;
      }
      if (pr != null)
        pr.Dispose();
      #endregion
      return true;
    }
  }
  public class Lists
  {
    /// <summary>
    /// retuns a List from a string-array
    /// </summary>
    /// <param name="sa"></param>
    /// <returns></returns>
    public static List<string> GetList(string[] sa)
    {
      List<string> lsResult = new List<string>();
      foreach (string s in sa)
        lsResult.Add(s);
      return lsResult;
    }

    /// <summary>
    /// returns the values of the passed list whose index was passed
    /// </summary>
    /// <param name="liSource"></param>
    /// <param name="liIndexes"></param>
    /// <param name="liValues"></param>
    /// <returns></returns>
    public static int GetValues(List<int> liSource, List<int> liIndexes, ref List<int> liValues)
    {
      liValues.Clear();
      for (int i = 0; i < liSource.Count; i++)
      {
        if (liIndexes.IndexOf(i) == -1)
          continue;
        liValues.Add(liSource[i]);
      }
      return liValues.Count;
    }
    /// <summary>
    /// in the passed list, the process deletes all the items whose indexes are returned
    /// by the precedent doubles function
    /// </summary>
    /// <param name="dPrecision"></param>
    /// <param name="liSource"></param>
    public static void RemoveDoubles(double dPrecision, List<int> liSource)
    {
      List<int> liIndex = new List<int>();
      GetDoubles(liSource, ref liIndex);
      liIndex.Sort();
      liIndex.Reverse();
      for (int i = 0; i < liIndex.Count; i++)
      {
        liSource.RemoveAt(liIndex[i]);
      }
    }
    /// <summary>
    /// returns the number of indexes, aswell as all the indexes,
    /// that are of double values
    /// </summary>
    /// <param name="li"></param>
    /// <param name="liDoubleIndexes"></param>
    /// <returns></returns>
    public static int GetDoubles(List<int> li, ref List<int> liDoubleIndexes)
    {
      liDoubleIndexes.Clear();
      for (int i = 0; i < li.Count; i++)
      {
        if (liDoubleIndexes.IndexOf(i) != -1)
          continue;
        int iValue = li[i];
        int iStart = i+1;
        int iIndex;
        do
        {
          iIndex = li.IndexOf(iValue,iStart);
          if(iIndex!=-1)
          liDoubleIndexes.Add(iIndex);
          iStart = iIndex + 1;
        } while (iIndex != -1);
      }
      return liDoubleIndexes.Count;
    }
    /// <summary>
    /// converts a string-list to an int-list
    /// </summary>
    /// <param name="ls"></param>
    /// <param name="li"></param>
    public static void ConvertList(List<string> ls, out List<int> li)
    {
      li = new List<int>();
      int iValue;
      foreach (string s in ls)
      {
        if (!int.TryParse(s, out iValue))
          continue;   // a value that is not a number is left out, the rest are converted
        li.Add(iValue);
      }
    }
  }
}
