/*
 * Keeps a local Access database of parts, breakers and component types in step with files
 * published on a web site, and moves that data between the database and in-memory lists for
 * editing. The two Download methods compare a date stamp file on the site with a saved local copy
 * and fetch the export files when the two stamps differ. PopulateDataBase then loads any fetched
 * files into the database tables and deletes them. PopulateListsFromDatabase reads every table
 * into the shared per-thread lists, and PopulateDatabaseFromLists writes the lists back through a
 * copy of the database file that replaces the original only after every write succeeds.
 * WriteDataSetXML and UploadFTPFile produce and send the export files that the download side
 * reads.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.OleDb;
using DevExpress;
using DevExpress.XtraEditors;
using System.IO;
using System.Net;
using System.Xml;
using System.Globalization;

namespace QuantumPartsDesigner
{
  /// <summary>
  /// Static holder for the working lists and the import and export routines; every list field below
  /// is per thread, so the loading and saving methods must run on the same thread as the code that
  /// edits the lists.
  /// </summary>
  static class DataTransfer
  {
    /// <summary>
    /// Marked ThreadStatic and given no initializer, so on every thread this starts as null and
    /// stays null until PopulateListsFromDatabase runs on that thread; the same holds for every
    /// list field in this class.
    /// </summary>
    [ThreadStatic]
    public static BindingList<Breaker> UserBreakers;
    /// <summary>
    /// Pairs of part code and numeric type read from the user breaker parts table;
    /// PopulateDatabaseFromLists casts each Type to short when writing it back.
    /// </summary>
    [ThreadStatic]
    public static BindingList<PartTypeLink> UserBreakerParts;

    /// <summary>
    /// User-defined component types; these rows never carry an IxviroSales value, so the loader
    /// always sets it to false.
    /// </summary>
    [ThreadStatic]
    public static BindingList<ComponentType> UserComponentTypes;
    [ThreadStatic]
    public static BindingList<PartTypeLink> UserComponentParts;

    [ThreadStatic]
    public static BindingList<Part> UserParts;
    [ThreadStatic]
    public static BindingList<SubPart> UserSubParts;


    /// <summary>
    /// Breakers loaded from the Belvelin breakers table, including the breaking capacity, frame
    /// size, pole count and rating columns that plain parts lack.
    /// </summary>
    [ThreadStatic]
    public static BindingList<Breaker> BelvelinBreakers;
    /// <summary>
    /// Breaker part links from the config table; unlike the User lists this one is refilled from
    /// the site by PopulateDataBase, yet it is also written back from memory by
    /// PopulateDatabaseFromLists.
    /// </summary>
    [ThreadStatic]
    public static BindingList<PartTypeLink> BreakerParts;


    [ThreadStatic]
    public static BindingList<PartTypeLink> ComponentParts;


    /// <summary>
    /// Filled from the Quantum parts table but never written back by PopulateDatabaseFromLists;
    /// those tables change only through the CADEXPRT import in PopulateDataBase.
    /// </summary>
    [ThreadStatic]
    public static BindingList<Part> QuantumParts;
    /// <summary>
    /// Sub parts from the Quantum import, each tied to a parent through Groupcode and carrying a
    /// whole-number Qtyused.
    /// </summary>
    [ThreadStatic]
    public static BindingList<SubPart> QuantumSubParts;

    /// <summary>
    /// Parts from the Belvelin parts table; edits to this list reach the database only when
    /// PopulateDatabaseFromLists runs.
    /// </summary>
    [ThreadStatic]
    public static BindingList<Part> BelvelinParts;
    [ThreadStatic]
    public static BindingList<SubPart> BelvelinSubParts;

    /// <summary>
    /// Component types from the config table, the only type list whose IxviroSales value comes from
    /// the database.
    /// </summary>
    [ThreadStatic]
    public static BindingList<ComponentType> ComponentTypes;



    /// <summary>
    /// Returns the directory of the running assembly; every data file, stamp file and the database
    /// itself are looked up there, so the program expects write access to its own folder.
    /// </summary>
    public static string GetFolder()
    {
      FileInfo fi = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
      return (fi.DirectoryName);
    }

    /// <summary>
    /// Gives the base address for update downloads, ending in a slash so callers can append a file
    /// name directly.
    /// </summary>
    public static string GetWebLocation()
    {
      // Used unchanged when no update.txt sits next to the program.
      string strWebLocation = @"http://updates.example/quantum/";
      if (File.Exists(Path.Combine(GetFolder(), @"update.txt")))
      {
        using (StreamReader sr = new StreamReader(Path.Combine(GetFolder(), @"update.txt")))
        {
          // Only the first line of update.txt is read; anything after it is ignored.
          strWebLocation = sr.ReadLine();
          sr.Close();
        }
        // Cuts the line at the first NUL, carriage return or line feed and trims spaces, so a line
        // such as "  base/path  " followed by stray control characters becomes "base/path".
        strWebLocation = strWebLocation.Split(new char[] { '\0' })[0].Split(new char[] { '\r' })[0].Split(new char[] { '\n' })[0].Trim();
        // A trailing slash is added once, so "base/path" and "base/path/" both yield "base/path/".
        if (!strWebLocation.EndsWith(@"/"))
        {
          strWebLocation += @"/";
        }
      }
      return (strWebLocation);
    }

    /// <summary>
    /// Checks whether the site's Quantum stamp differs from the saved one and, if so, fetches
    /// CADEXPRT.XML; returns false only when the stamp itself cannot be downloaded, and the caller
    /// is then expected to skip the import. Any other failure, including a malformed stamp line,
    /// throws out of this method.
    /// </summary>
    public static bool DownloadQuantumUpdateFiles()
    {
      // Resolved once per call, so update.txt is read each time a check runs.
      string strWebLocation = DataTransfer.GetWebLocation();

      using (WebClient wcDownload = new WebClient())
      {
        // Fixed default stamp used when no local stamp file exists; a real stamp read from the
        // site will differ from it, so a first run always downloads.
        DateTime dtLocal = new DateTime(1999, 01, 01, 01, 01, 01);
        if (File.Exists(Path.Combine(GetFolder(), "lu_user_quantum.txt")))
        {
          // The stamp file holds a date on its first line and a time on its second.
          using (StreamReader sr = new StreamReader(Path.Combine(GetFolder(), "lu_user_quantum.txt")))
          {
            string strDate = sr.ReadLine();
            string strTime = sr.ReadLine();

            string[] strDates;
            // The date may use either slash or dash as separator; the field order is the same in
            // both cases.
            if (strDate.Contains(@"/"))
            {
              strDates = strDate.Split(new char[] { '/' });
            }
            else
            {
              strDates = strDate.Split(new char[] { '-' });
            }

            string[] strTimes = strTime.Split(new char[] { ':' });

            // Fields are taken as day, month, year and hour, minute, second; a non-numeric field
            // throws FormatException and an impossible value throws ArgumentOutOfRangeException,
            // and neither is caught here.
            dtLocal = new DateTime(Int32.Parse(strDates[2]), Int32.Parse(strDates[1]), Int32.Parse(strDates[0]), Int32.Parse(strTimes[0]), Int32.Parse(strTimes[1]), Int32.Parse(strTimes[2]));

            sr.Close();
          }
        }

        try
        {
          // The site stamp goes to a .tmp file so the saved local stamp stays intact until the
          // data files have arrived.
          wcDownload.DownloadFile(strWebLocation + @"lu.txt", Path.Combine(GetFolder(), "lu_user_quantum.tmp"));
        }
        catch
        {
          // Any failure fetching the stamp, such as no network, is reported to the user and ends
          // the check without touching local files.
          XtraMessageBox.Show("Unable to check for updates.");
          return false;
        }
        DateTime dtWeb = new DateTime(1999, 01, 01, 01, 01, 01);
        // Normally true after a successful download; if the file is missing the default stamp
        // stays and is compared as is.
        if (File.Exists(Path.Combine(GetFolder(), "lu_user_quantum.tmp")))
        {
          using (StreamReader sr = new StreamReader(Path.Combine(GetFolder(), "lu_user_quantum.tmp")))
          {
            string strDate = sr.ReadLine();
            string strTime = sr.ReadLine();

            string[] strDates;
            // Parsed with the same rules as the local stamp, so both files must share the day,
            // month, year layout.
            if (strDate.Contains(@"/"))
            {
              strDates = strDate.Split(new char[] { '/' });
            }
            else
            {
              strDates = strDate.Split(new char[] { '-' });
            }

            string[] strTimes = strTime.Split(new char[] { ':' });

            dtWeb = new DateTime(Int32.Parse(strDates[2]), Int32.Parse(strDates[1]), Int32.Parse(strDates[0]), Int32.Parse(strTimes[0]), Int32.Parse(strTimes[1]), Int32.Parse(strTimes[2]));

            sr.Close();
          }
        }

        // Any difference triggers a download, not only a newer site stamp, so an older stamp on
        // the site also replaces the local data.
        if (dtWeb != dtLocal)
        {
          XtraMessageBox.Show("Downloading Quantum Update");
          // Saved under a lower-case extension; PopulateDataBase looks for exactly this name and
          // deletes it after importing.
          wcDownload.DownloadFile(strWebLocation + @"CADEXPRT.XML", Path.Combine(GetFolder(), "CADEXPRT.xml"));
        }
        // The site's date is kept as the local one only once its files are here, so a failed
        // download is tried again at the next check.
        if (File.Exists(Path.Combine(GetFolder(), "lu_user_quantum.txt")))
        {
          File.Delete(Path.Combine(GetFolder(), "lu_user_quantum.txt"));
        }
        // File.Move fails when the target exists, which is why the old stamp is removed first.
        File.Move(Path.Combine(GetFolder(), "lu_user_quantum.tmp"), Path.Combine(GetFolder(), "lu_user_quantum.txt"));
      }
      // True means the check completed, whether or not new data was downloaded.
      return (true);
    }

    /// <summary>
    /// Same stamp-compare scheme as the Quantum check but with its own stamp files, so the two data
    /// sets update independently; on a change it fetches the six component and Belvelin export
    /// files that PopulateDataBase imports.
    /// </summary>
    public static bool DownloadComponentUpdateFiles()
    {
      string strWebLocation = GetWebLocation();

      using (WebClient wcDownload = new WebClient())
      {
        // Default stamp; with no saved stamp file, the first check always downloads.
        DateTime dtLocal = new DateTime(1999, 01, 01, 01, 01, 01);
        if (File.Exists(Path.Combine(GetFolder(), "lu_user_comp.txt")))
        {
          using (StreamReader sr = new StreamReader(Path.Combine(GetFolder(), "lu_user_comp.txt")))
          {
            string strDate = sr.ReadLine();
            string strTime = sr.ReadLine();

            string[] strDates;
            if (strDate.Contains(@"/"))
            {
              strDates = strDate.Split(new char[] { '/' });
            }
            else
            {
              strDates = strDate.Split(new char[] { '-' });
            }

            string[] strTimes = strTime.Split(new char[] { ':' });

            // Same day, month, year and hour, minute, second layout as the Quantum stamp; parse
            // failures throw to the caller.
            dtLocal = new DateTime(Int32.Parse(strDates[2]), Int32.Parse(strDates[1]), Int32.Parse(strDates[0]), Int32.Parse(strTimes[0]), Int32.Parse(strTimes[1]), Int32.Parse(strTimes[2]));

            sr.Close();
          }
        }

        try
        {
          // The site stamp for component data lives in lu_comp.txt, separate from the Quantum
          // stamp.
          wcDownload.DownloadFile(strWebLocation + @"lu_comp.txt", Path.Combine(GetFolder(), "lu_user_comp.tmp"));
        }
        catch
        {
          // A failed stamp download reports and returns false without changing any files.
          XtraMessageBox.Show("Unable to check for updates.");
          return false;
        }
        DateTime dtWeb = new DateTime(1999, 01, 01, 01, 01, 01);
        if (File.Exists(Path.Combine(GetFolder(), "lu_user_comp.tmp")))
        {
          using (StreamReader sr = new StreamReader(Path.Combine(GetFolder(), "lu_user_comp.tmp")))
          {
            string strDate = sr.ReadLine();
            string strTime = sr.ReadLine();

            string[] strDates;
            if (strDate.Contains(@"/"))
            {
              strDates = strDate.Split(new char[] { '/' });
            }
            else
            {
              strDates = strDate.Split(new char[] { '-' });
            }

            string[] strTimes = strTime.Split(new char[] { ':' });

            dtWeb = new DateTime(Int32.Parse(strDates[2]), Int32.Parse(strDates[1]), Int32.Parse(strDates[0]), Int32.Parse(strTimes[0]), Int32.Parse(strTimes[1]), Int32.Parse(strTimes[2]));

            sr.Close();
          }
        }

        // Any difference in stamps, not only a newer one, causes the downloads below.
        if (dtWeb != dtLocal)
        {
          XtraMessageBox.Show("Downloading Component Update");
          // Each file keeps its site name locally; if one download throws, later files are skipped
          // and the stamp is not replaced, so the next check repeats the whole set.
          wcDownload.DownloadFile(strWebLocation + @"ExportData_BreakerParts.xml", Path.Combine(GetFolder(), "ExportData_BreakerParts.xml"));
          wcDownload.DownloadFile(strWebLocation + @"ExportData_ComponentParts.xml", Path.Combine(GetFolder(), "ExportData_ComponentParts.xml"));
          wcDownload.DownloadFile(strWebLocation + @"ExportData_ComponentTypes.xml", Path.Combine(GetFolder(), "ExportData_ComponentTypes.xml"));
          wcDownload.DownloadFile(strWebLocation + @"ExportData_BelvelinBreakers.xml", Path.Combine(GetFolder(), "ExportData_BelvelinBreakers.xml"));
          wcDownload.DownloadFile(strWebLocation + @"ExportData_BelvelinParts.xml", Path.Combine(GetFolder(), "ExportData_BelvelinParts.xml"));
          wcDownload.DownloadFile(strWebLocation + @"ExportData_BelvelinSubParts.xml", Path.Combine(GetFolder(), "ExportData_BelvelinSubParts.xml"));
        }
        // The site's date is kept as the local one only once its files are here, so a failed
        // download is tried again at the next check.
        if (File.Exists(Path.Combine(GetFolder(), "lu_user_comp.txt")))
        {
          File.Delete(Path.Combine(GetFolder(), "lu_user_comp.txt"));
        }
        // The saved stamp is replaced only after all six files have been fetched.
        File.Move(Path.Combine(GetFolder(), "lu_user_comp.tmp"), Path.Combine(GetFolder(), "lu_user_comp.txt"));
      }
      // Reports that the check finished; it does not say whether files were downloaded.
      return (true);
    }

    /// <summary>
    /// Imports downloaded export files into the database, then deletes them. Each of the two
    /// sections runs only when its trigger file and Quantum.mdb both exist, and reloads its tables
    /// only when the file is newer than the time recorded in that section's DataUpdated table. Any
    /// exception ends the whole method with a message box and nothing is rethrown.
    /// </summary>
    public static void PopulateDataBase()
    {

      try
      {
        string strLocation = GetFolder();

        // Both the export file and the database must be present; otherwise this section is skipped
        // and the file is left in place.
        if (File.Exists(Path.Combine(strLocation, @"CADEXPRT.xml")) && File.Exists(Path.Combine(strLocation, @"Quantum.mdb")))
        {
          FileInfo fiQuantum = new FileInfo(Path.Combine(strLocation, @"CADEXPRT.xml"));
          // The file's write time is rebuilt without milliseconds so it compares at whole-second
          // precision with the stored date and time.
          DateTime dtRecent = new DateTime(fiQuantum.LastWriteTime.Year, fiQuantum.LastWriteTime.Month, fiQuantum.LastWriteTime.Day,
               fiQuantum.LastWriteTime.Hour, fiQuantum.LastWriteTime.Minute, fiQuantum.LastWriteTime.Second);

          using (OleDbConnection sqlConn = new OleDbConnection(Properties.Settings.Default.QuantumPartsDesignerConnectionString))
          {
            sqlConn.Open();

            using (QuantumDataSetTableAdapters.ConfigQuantumDataUpdatedTableAdapter tblQuantumUpdated = new QuantumDataSetTableAdapters.ConfigQuantumDataUpdatedTableAdapter())
            {
              tblQuantumUpdated.Connection = sqlConn;

              using (QuantumDataSet.ConfigQuantumDataUpdatedDataTable dsQuantumUpdated = new QuantumDataSet.ConfigQuantumDataUpdatedDataTable())
              {
                // The DataUpdated table holds one row whose Date supplies the day and whose Time
                // supplies the clock part.
                tblQuantumUpdated.Fill(dsQuantumUpdated);
                // Default used when the table is empty, so any file written after it counts as
                // newer and is imported.
                DateTime dtUpdated = new DateTime(1999, 1, 1);
                if (dsQuantumUpdated.Rows.Count > 0)
                {
                  QuantumDataSet.ConfigQuantumDataUpdatedRow drQuantumUpdated = (QuantumDataSet.ConfigQuantumDataUpdatedRow)dsQuantumUpdated.Rows[0];
                  // Combines the date part of Date with the clock part of Time; for example a Date
                  // on some day at midnight and a Time of 14:30:05 yield that day at 14:30:05.
                  dtUpdated = new DateTime(drQuantumUpdated.Date.Year, drQuantumUpdated.Date.Month, drQuantumUpdated.Date.Day,
                    drQuantumUpdated.Time.Hour, drQuantumUpdated.Time.Minute, drQuantumUpdated.Time.Second);
                }

                // Reload only when the recorded import time is strictly earlier than the file's
                // write time; equal times skip the reload.
                if (dtUpdated < dtRecent)
                {
                  XmlDocument xmlExport = new XmlDocument();
                  // With no resolver, the loader fetches no external DTDs or entities referenced
                  // by the file.
                  xmlExport.XmlResolver = null;
                  xmlExport.Load(Path.Combine(strLocation, @"CADEXPRT.xml"));
                  // Takes the document's second child as the root, so the file is expected to
                  // start with a declaration before the root element; a root of any other name is
                  // ignored and no table is changed.
                  XmlNode Data = xmlExport.ChildNodes[1];
                  if (Data != null && Data.Name == "Cadexprts")
                  {

                    //CLEAR QUANTUM TABLES
                    using (OleDbCommand sqlCommand = new OleDbCommand("DELETE FROM CONFIGQUANTUMPARTS", sqlConn))
                    {
                      // The parts, sub parts and update-time tables are emptied before reloading,
                      // so the import fully replaces them rather than merging.
                      sqlCommand.ExecuteNonQuery();

                      sqlCommand.CommandText = "DELETE FROM CONFIGQUANTUMSUBPARTS";
                      sqlCommand.ExecuteNonQuery();

                      sqlCommand.CommandText = "DELETE FROM CONFIGQUANTUMDATAUPDATED";
                      sqlCommand.ExecuteNonQuery();
                    }

                    //UPDATE QUANTUM TABLES
                    using (QuantumDataSetTableAdapters.ConfigQuantumPartsTableAdapter tblQuantumParts = new QuantumDataSetTableAdapters.ConfigQuantumPartsTableAdapter())
                    {
                      using (QuantumDataSetTableAdapters.ConfigQuantumSubPartsTableAdapter tblQuantumSubParts = new QuantumDataSetTableAdapters.ConfigQuantumSubPartsTableAdapter())
                      {
                        // Both adapters share the open connection, so no extra connection is
                        // opened per table.
                        tblQuantumParts.Connection = sqlConn;
                        tblQuantumSubParts.Connection = sqlConn;
                        using (QuantumDataSet.ConfigQuantumPartsDataTable dsQuantumParts = new QuantumDataSet.ConfigQuantumPartsDataTable())
                        {
                          using (QuantumDataSet.ConfigQuantumSubPartsDataTable dsQuantumSubParts = new QuantumDataSet.ConfigQuantumSubPartsDataTable())
                          {
                            XmlNode Records;

                            // Per-record field values; they are reset for every record below so a
                            // field missing from one record never inherits the previous record's
                            // value.
                            int iType = 0;
                            string strGroupCode = "";
                            string strPartCode = "";
                            string strDescript = "";
                            string strProdGroup = "";
                            string strCADKey = "";
                            double dblQtyUsed = 0;
                            decimal decPrice = 0;

                            // Walks siblings starting from the root's second child, so the root's
                            // first child is never read as a record; children with any name other
                            // than Cadexprt are skipped.
                            for (Records = Data.ChildNodes[1]; Records != null; Records = Records.NextSibling)
                            {
                              switch (Records.Name)
                              {
                                case "Cadexprt":

                                  XmlNode fields = Records.ChildNodes[0];

                                  iType = 0;
                                  strGroupCode = "";
                                  strPartCode = "";
                                  strDescript = "";
                                  strProdGroup = "";
                                  strCADKey = "";
                                  dblQtyUsed = 0;
                                  decPrice = 0;

                                  while (fields != null)
                                  {
                                    // Field names are upper-cased before matching, so LINE_ID,
                                    // Line_Id and line_id are treated alike; unknown fields are
                                    // ignored.
                                    switch (fields.Name.ToUpper())
                                    {
                                      case "LINE_ID":
                                        // LINE_ID selects the target table: 1 for parts, 2 for sub
                                        // parts, anything else drops the record.
                                        iType = Int32.Parse(fields.InnerText);
                                        break;
                                      case "GROUPCODE":
                                        strGroupCode = fields.InnerText;
                                        break;
                                      case "PARTCODE":
                                        strPartCode = fields.InnerText;
                                        break;
                                      case "DESCRIPT":
                                        strDescript = fields.InnerText;
                                        break;
                                      case "PRODGROUP":
                                        // Keeps only the first space-separated token and
                                        // round-trips it through an integer, which drops leading
                                        // zeros and trailing text: "007 Cables" becomes "7". A
                                        // non-numeric first token throws and ends the whole
                                        // import.
                                        strProdGroup = (Int32.Parse(fields.InnerText.Split(new char[] { ' ' })[0])).ToString();
                                        break;
                                      case "CADKEY":
                                        strCADKey = fields.InnerText;
                                        break;
                                      case "QTYUSED":
                                        // Invariant culture means the file always uses a dot for
                                        // decimals, whatever the machine's regional settings.
                                        dblQtyUsed = Double.Parse(fields.InnerText, CultureInfo.InvariantCulture);
                                        break;
                                      case "PRICE":
                                        // Price is parsed as decimal to keep exact currency
                                        // values, again with a dot as separator.
                                        decPrice = Decimal.Parse(fields.InnerText, CultureInfo.InvariantCulture);
                                        break;
                                    }
                                    fields = fields.NextSibling;
                                  }

                                  // Part rows carry no group code or quantity; only sub parts
                                  // store those.
                                  if (iType == 1)
                                  {
                                    //Quantum parts
                                    QuantumDataSet.ConfigQuantumPartsRow drQuantumParts = (QuantumDataSet.ConfigQuantumPartsRow)dsQuantumParts.NewRow();
                                    drQuantumParts.Partcode = strPartCode;
                                    drQuantumParts.Descript = strDescript;
                                    drQuantumParts.Prodcode = strProdGroup;
                                    drQuantumParts.Cadkey = strCADKey;
                                    drQuantumParts.Price = decPrice;
                                    dsQuantumParts.Rows.Add(drQuantumParts);
                                  }
                                  else if (iType == 2)
                                  {
                                    //Quantum Sub Parts
                                    QuantumDataSet.ConfigQuantumSubPartsRow drQuantumSubParts = (QuantumDataSet.ConfigQuantumSubPartsRow)dsQuantumSubParts.NewRow();
                                    drQuantumSubParts.Groupcode = strGroupCode;
                                    drQuantumSubParts.Partcode = strPartCode;
                                    drQuantumSubParts.Descript = strDescript;
                                    drQuantumSubParts.Prodcode = strProdGroup;
                                    drQuantumSubParts.Cadkey = strCADKey;
                                    // The quantity is cast to short, dropping any fractional part:
                                    // 2.9 is stored as 2.
                                    drQuantumSubParts.Qtyused = (short)dblQtyUsed;
                                    drQuantumSubParts.Price = decPrice;
                                    dsQuantumSubParts.Rows.Add(drQuantumSubParts);
                                  }
                                  break;
                              }
                            }
                            // Rows are only added in memory during the loop; these two calls write
                            // them all to the database.
                            tblQuantumParts.Update(dsQuantumParts);
                            tblQuantumSubParts.Update(dsQuantumSubParts);
                            //UPDATE CONFIG_ QUANTUMDATAUPDATED_
                            tblQuantumUpdated.ClearBeforeFill = true;
                            tblQuantumUpdated.Fill(dsQuantumUpdated);
                            QuantumDataSet.ConfigQuantumDataUpdatedRow drQuantumUploaded = (QuantumDataSet.ConfigQuantumDataUpdatedRow)dsQuantumUpdated.NewRow();
                            // The stamp records when the import ran, split into a date-only value
                            // and a full date-time whose clock part is used on the next
                            // comparison.
                            drQuantumUploaded.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                            // Seconds are kept and milliseconds dropped, matching the whole-second
                            // file time it will be compared with.
                            drQuantumUploaded.Time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                            dsQuantumUpdated.Rows.Add(drQuantumUploaded);

                            tblQuantumUpdated.Update(dsQuantumUpdated);
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
            // Closed before the file is deleted; the using block would also close it if an
            // exception escaped.
            sqlConn.Close();
          }
          // The export file is deleted whenever both files existed, even when it was not newer or
          // its root did not match, so a stale file is never retried; an exception above skips
          // this and leaves the file for the next call.
          fiQuantum.Delete();
        }

        // The component types file alone gates this section and supplies the time compared; the
        // other five files are imported only if they also exist.
        if (File.Exists(Path.Combine(strLocation, @"ExportData_ComponentTypes.xml")) && File.Exists(Path.Combine(strLocation, @"Quantum.mdb")))
        {
          FileInfo fiComponentTypes = new FileInfo(Path.Combine(strLocation, @"ExportData_ComponentTypes.xml"));
          FileInfo fiBreakerParts = new FileInfo(Path.Combine(strLocation, @"ExportData_BreakerParts.xml"));
          FileInfo fiComponentParts = new FileInfo(Path.Combine(strLocation, @"ExportData_ComponentParts.xml"));
          FileInfo fiBelvelinBreakers = new FileInfo(Path.Combine(strLocation, @"ExportData_BelvelinBreakers.xml"));
          FileInfo fiBelvelinParts = new FileInfo(Path.Combine(strLocation, @"ExportData_BelvelinParts.xml"));
          FileInfo fiBelvelinSubParts = new FileInfo(Path.Combine(strLocation, @"ExportData_BelvelinSubParts.xml"));

          // Write time truncated to whole seconds, as for the Quantum file.
          DateTime dtRecent = new DateTime(fiComponentTypes.LastWriteTime.Year, fiComponentTypes.LastWriteTime.Month, fiComponentTypes.LastWriteTime.Day,
               fiComponentTypes.LastWriteTime.Hour, fiComponentTypes.LastWriteTime.Minute, fiComponentTypes.LastWriteTime.Second);

          using (OleDbConnection sqlConn = new OleDbConnection(Properties.Settings.Default.QuantumPartsDesignerConnectionString))
          {
            sqlConn.Open();

            using (QuantumDataSetTableAdapters.ConfigBelvelinDataUpdatedTableAdapter tblBelvelinUpdated = new QuantumDataSetTableAdapters.ConfigBelvelinDataUpdatedTableAdapter())
            {
              tblBelvelinUpdated.Connection = sqlConn;

              using (QuantumDataSet.ConfigBelvelinDataUpdatedDataTable dsBelvelinUpdated = new QuantumDataSet.ConfigBelvelinDataUpdatedDataTable())
              {
                tblBelvelinUpdated.Fill(dsBelvelinUpdated);

                // Default stamp for an empty table, so the first import always runs.
                DateTime dtUpdated = new DateTime(1999, 1, 1);
                if (dsBelvelinUpdated.Rows.Count > 0)
                {
                  QuantumDataSet.ConfigBelvelinDataUpdatedRow drBelvelinUpdated = (QuantumDataSet.ConfigBelvelinDataUpdatedRow)dsBelvelinUpdated.Rows[0];
                  dtUpdated = new DateTime(drBelvelinUpdated.Date.Year, drBelvelinUpdated.Date.Month, drBelvelinUpdated.Date.Day,
                    drBelvelinUpdated.Time.Hour, drBelvelinUpdated.Time.Minute, drBelvelinUpdated.Time.Second);
                }

                // Reload only when the recorded import time is earlier than the component types
                // file.
                if (dtUpdated < dtRecent)
                {
                  //CLEAR BELVELIN TABLES

                  //ComponentTypes
                  if (File.Exists(Path.Combine(strLocation, @"ExportData_ComponentTypes.xml")))
                  {
                    // Each table is emptied only when its own file exists, so a missing file
                    // leaves that table's current rows in place.
                    using (OleDbCommand sqlCommand = new OleDbCommand("DELETE FROM CONFIGCOMPONENTTYPES", sqlConn))
                    {
                      sqlCommand.ExecuteNonQuery();
                    }
                    using (QuantumDataSetTableAdapters.ConfigComponentTypesTableAdapter tablTypes = new QuantumDataSetTableAdapters.ConfigComponentTypesTableAdapter())
                    {
                      tablTypes.Connection = sqlConn;
                      using (QuantumDataSet.ConfigComponentTypesDataTable dsTypes = new QuantumDataSet.ConfigComponentTypesDataTable())
                      {
                        // Runs after the delete, so this fill brings in no rows; the table
                        // afterwards holds only what ReadXml adds.
                        tablTypes.Fill(dsTypes);
                        // The file carries its schema, written by WriteDataSetXML, so its columns
                        // match this typed table.
                        dsTypes.ReadXml(Path.Combine(strLocation, @"ExportData_ComponentTypes.xml"));
                        tablTypes.Update(dsTypes);
                      }
                    }
                  }

                  //BreakerParts
                  if (File.Exists(Path.Combine(strLocation, @"ExportData_BreakerParts.xml")))
                  {
                    // Same delete, read and update sequence as component types, for the breaker
                    // part links.
                    using (OleDbCommand sqlCommand = new OleDbCommand("DELETE FROM CONFIGBREAKERPARTS", sqlConn))
                    {
                      sqlCommand.ExecuteNonQuery();
                    }
                    using (QuantumDataSetTableAdapters.ConfigBreakerPartsTableAdapter tablBreakerPart = new QuantumDataSetTableAdapters.ConfigBreakerPartsTableAdapter())
                    {
                      tablBreakerPart.Connection = sqlConn;
                      using (QuantumDataSet.ConfigBreakerPartsDataTable dsBreakerPart = new QuantumDataSet.ConfigBreakerPartsDataTable())
                      {
                        tablBreakerPart.Fill(dsBreakerPart);
                        dsBreakerPart.ReadXml(Path.Combine(strLocation, @"ExportData_BreakerParts.xml"));
                        tablBreakerPart.Update(dsBreakerPart);
                      }
                    }
                  }

                  //ComponentParts
                  if (File.Exists(Path.Combine(strLocation, @"ExportData_ComponentParts.xml")))
                  {
                    // Component part links are replaced the same way, only when their file is
                    // present.
                    using (OleDbCommand sqlCommand = new OleDbCommand("DELETE FROM CONFIGCOMPONENTPARTS", sqlConn))
                    {
                      sqlCommand.ExecuteNonQuery();
                    }
                    using (QuantumDataSetTableAdapters.ConfigComponentPartsTableAdapter tablComponentPart = new QuantumDataSetTableAdapters.ConfigComponentPartsTableAdapter())
                    {
                      tablComponentPart.Connection = sqlConn;
                      using (QuantumDataSet.ConfigComponentPartsDataTable dsComponentPart = new QuantumDataSet.ConfigComponentPartsDataTable())
                      {
                        tablComponentPart.Fill(dsComponentPart);
                        dsComponentPart.ReadXml(Path.Combine(strLocation, @"ExportData_ComponentParts.xml"));
                        tablComponentPart.Update(dsComponentPart);
                      }
                    }
                  }

                  //BelvelinBreaker
                  if (File.Exists(Path.Combine(strLocation, @"ExportData_BelvelinBreakers.xml")))
                  {
                    // The Belvelin breakers table is emptied and reloaded from its file in the
                    // same way.
                    using (OleDbCommand sqlCommand = new OleDbCommand("DELETE FROM CONFIGLYNNBREAKERS", sqlConn))
                    {
                      sqlCommand.ExecuteNonQuery();
                    }
                    using (QuantumDataSetTableAdapters.ConfigBelvelinBreakersTableAdapter tablBelvelinBreakers = new QuantumDataSetTableAdapters.ConfigBelvelinBreakersTableAdapter())
                    {
                      tablBelvelinBreakers.Connection = sqlConn;
                      using (QuantumDataSet.ConfigBelvelinBreakersDataTable dsBelvelinBreakers = new QuantumDataSet.ConfigBelvelinBreakersDataTable())
                      {
                        tablBelvelinBreakers.Fill(dsBelvelinBreakers);
                        dsBelvelinBreakers.ReadXml(Path.Combine(strLocation, @"ExportData_BelvelinBreakers.xml"));
                        tablBelvelinBreakers.Update(dsBelvelinBreakers);
                      }
                    }
                  }

                  //BelvelinParts
                  if (File.Exists(Path.Combine(strLocation, @"ExportData_BelvelinParts.xml")))
                  {
                    // Belvelin parts reload; no transaction spans these steps, so an error partway
                    // leaves earlier tables already replaced and skips the file deletes below.
                    using (OleDbCommand sqlCommand = new OleDbCommand("DELETE FROM CONFIGLYNNPARTS", sqlConn))
                    {
                      sqlCommand.ExecuteNonQuery();
                    }
                    using (QuantumDataSetTableAdapters.ConfigBelvelinPartsTableAdapter tablBelvelinParts = new QuantumDataSetTableAdapters.ConfigBelvelinPartsTableAdapter())
                    {
                      tablBelvelinParts.Connection = sqlConn;
                      using (QuantumDataSet.ConfigBelvelinPartsDataTable dsBelvelinParts = new QuantumDataSet.ConfigBelvelinPartsDataTable())
                      {
                        tablBelvelinParts.Fill(dsBelvelinParts);
                        dsBelvelinParts.ReadXml(Path.Combine(strLocation, @"ExportData_BelvelinParts.xml"));
                        tablBelvelinParts.Update(dsBelvelinParts);
                      }
                    }
                  }

                  //BelvelinSubParts
                  if (File.Exists(Path.Combine(strLocation, @"ExportData_BelvelinSubParts.xml")))
                  {
                    // Belvelin sub parts reload, the last of the six optional files.
                    using (OleDbCommand sqlCommand = new OleDbCommand("DELETE FROM CONFIGLYNNSUBPARTS", sqlConn))
                    {
                      sqlCommand.ExecuteNonQuery();
                    }
                    using (QuantumDataSetTableAdapters.ConfigBelvelinSubPartsTableAdapter tablBelvelinSubParts = new QuantumDataSetTableAdapters.ConfigBelvelinSubPartsTableAdapter())
                    {
                      tablBelvelinSubParts.Connection = sqlConn;
                      using (QuantumDataSet.ConfigBelvelinSubPartsDataTable dsBelvelinSubParts = new QuantumDataSet.ConfigBelvelinSubPartsDataTable())
                      {
                        tablBelvelinSubParts.Fill(dsBelvelinSubParts);
                        dsBelvelinSubParts.ReadXml(Path.Combine(strLocation, @"ExportData_BelvelinSubParts.xml"));
                        tablBelvelinSubParts.Update(dsBelvelinSubParts);
                      }
                    }
                  }

                  //CLEAR LYNNDATAUPDATED
                  using (OleDbCommand sqlCommand = new OleDbCommand("DELETE FROM CONFIGLYNNDATAUPDATED", sqlConn))
                  {
                    // Clears the stamp so the new row below is the only one read at the next
                    // comparison.
                    sqlCommand.ExecuteNonQuery();
                  }

                  //UPDATE LYNNDATAUPDATED
                  tblBelvelinUpdated.ClearBeforeFill = true;
                  tblBelvelinUpdated.Fill(dsBelvelinUpdated);
                  QuantumDataSet.ConfigBelvelinDataUpdatedRow drBelvelinUploaded = (QuantumDataSet.ConfigBelvelinDataUpdatedRow)dsBelvelinUpdated.NewRow();
                  // Records the import time, not the file time; a later download has a newer write
                  // time and so passes the comparison again.
                  drBelvelinUploaded.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                  drBelvelinUploaded.Time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                  dsBelvelinUpdated.Rows.Add(drBelvelinUploaded);

                  tblBelvelinUpdated.Update(dsBelvelinUpdated);

                }
              }
            }
            sqlConn.Close();
          }

          // The six files are deleted whether or not the import ran; FileInfo.Delete does nothing
          // for a file that does not exist, so missing optional files cause no error.
          fiComponentTypes.Delete();
          fiBreakerParts.Delete();
          fiComponentParts.Delete();
          fiBelvelinBreakers.Delete();
          fiBelvelinParts.Delete();
          fiBelvelinSubParts.Delete();

        }
      }
      catch (Exception ex)
      {
        // Every failure in either section ends here; the message is prefixed with the method name
        // and nothing is rethrown.
        XtraMessageBox.Show(@"PopulateDataBase:" + ex.Message);
      }
    }

    /// <summary>
    /// Reads every parts, breaker, link and type table into fresh lists on the calling thread,
    /// trimming surrounding spaces from text columns. Each call creates new list instances, so a
    /// reference taken before the call still points at the old list. Errors are not caught and
    /// reach the caller.
    /// </summary>
    public static void PopulateListsFromDatabase()
    {
      using (OleDbConnection sqlConn = new OleDbConnection(Properties.Settings.Default.QuantumPartsDesignerConnectionString))
      {
        sqlConn.Open();

        using (QuantumDataSetTableAdapters.ConfigQuantumPartsTableAdapter tablQuantumParts = new QuantumDataSetTableAdapters.ConfigQuantumPartsTableAdapter())
        {
          tablQuantumParts.Connection = sqlConn;
          using (QuantumDataSet.ConfigQuantumPartsDataTable dsQuantumParts = new QuantumDataSet.ConfigQuantumPartsDataTable())
          {
            tablQuantumParts.Fill(dsQuantumParts);
            // Assigned before filling, so if an exception occurs later some lists hold new data
            // and others keep what they had before.
            QuantumParts = new BindingList<Part>();
            foreach (QuantumDataSet.ConfigQuantumPartsRow drQuantumPart in dsQuantumParts.Rows)
            {
              // Text columns are trimmed; Price is copied unchanged.
              QuantumParts.Add(new Part
              {
                Partcode = drQuantumPart.Partcode.Trim(),
                Cadkey = drQuantumPart.Cadkey.Trim(),
                Descript = drQuantumPart.Descript.Trim(),
                Price = drQuantumPart.Price,
                Prodcode = drQuantumPart.Prodcode.Trim(),
              });
            }
          }
        }

        using (QuantumDataSetTableAdapters.ConfigQuantumSubPartsTableAdapter tablQuantumSubParts = new QuantumDataSetTableAdapters.ConfigQuantumSubPartsTableAdapter())
        {
          tablQuantumSubParts.Connection = sqlConn;
          using (QuantumDataSet.ConfigQuantumSubPartsDataTable dsQuantumSubParts = new QuantumDataSet.ConfigQuantumSubPartsDataTable())
          {
            tablQuantumSubParts.Fill(dsQuantumSubParts);
            QuantumSubParts = new BindingList<SubPart>();
            foreach (QuantumDataSet.ConfigQuantumSubPartsRow drQuantumSubPart in dsQuantumSubParts.Rows)
            {
              // Qtyused is copied as read; the whole-number conversion happened when the row was
              // written.
              QuantumSubParts.Add(new SubPart
              {
                Partcode = drQuantumSubPart.Partcode.Trim(),
                Cadkey = drQuantumSubPart.Cadkey.Trim(),
                Descript = drQuantumSubPart.Descript.Trim(),
                Price = drQuantumSubPart.Price,
                Prodcode = drQuantumSubPart.Prodcode.Trim(),
                Groupcode = drQuantumSubPart.Groupcode.Trim(),
                Qtyused = drQuantumSubPart.Qtyused
              });
            }
          }
        }

        using (QuantumDataSetTableAdapters.ConfigBelvelinPartsTableAdapter tablBelvelinParts = new QuantumDataSetTableAdapters.ConfigBelvelinPartsTableAdapter())
        {
          tablBelvelinParts.Connection = sqlConn;
          using (QuantumDataSet.ConfigBelvelinPartsDataTable dsBelvelinParts = new QuantumDataSet.ConfigBelvelinPartsDataTable())
          {
            tablBelvelinParts.Fill(dsBelvelinParts);
            BelvelinParts = new BindingList<Part>();
            foreach (QuantumDataSet.ConfigBelvelinPartsRow drBelvelinParts in dsBelvelinParts.Rows)
            {
              BelvelinParts.Add(new Part
              {
                Partcode = drBelvelinParts.Partcode.Trim(),
                Cadkey = drBelvelinParts.Cadkey.Trim(),
                Descript = drBelvelinParts.Descript.Trim(),
                Price = drBelvelinParts.Price,
                Prodcode = drBelvelinParts.Prodcode.Trim(),
              });
            }
          }
        }

        using (QuantumDataSetTableAdapters.UserPartsTableAdapter tablUserParts = new QuantumDataSetTableAdapters.UserPartsTableAdapter())
        {
          tablUserParts.Connection = sqlConn;
          using (QuantumDataSet.UserPartsDataTable dsUserParts = new QuantumDataSet.UserPartsDataTable())
          {
            tablUserParts.Fill(dsUserParts);
            UserParts = new BindingList<Part>();
            foreach (QuantumDataSet.UserPartsRow drUserParts in dsUserParts.Rows)
            {
              UserParts.Add(new Part
              {
                Partcode = drUserParts.Partcode.Trim(),
                Cadkey = drUserParts.Cadkey.Trim(),
                Descript = drUserParts.Descript.Trim(),
                Price = drUserParts.Price,
                Prodcode = drUserParts.Prodcode.Trim(),
              });
            }
          }
        }

        using (QuantumDataSetTableAdapters.ConfigBelvelinSubPartsTableAdapter tablBelvelinSubParts = new QuantumDataSetTableAdapters.ConfigBelvelinSubPartsTableAdapter())
        {
          tablBelvelinSubParts.Connection = sqlConn;
          using (QuantumDataSet.ConfigBelvelinSubPartsDataTable dsBelvelinSubParts = new QuantumDataSet.ConfigBelvelinSubPartsDataTable())
          {
            tablBelvelinSubParts.Fill(dsBelvelinSubParts);
            BelvelinSubParts = new BindingList<SubPart>();
            foreach (QuantumDataSet.ConfigBelvelinSubPartsRow drBelvelinSubParts in dsBelvelinSubParts.Rows)
            {
              BelvelinSubParts.Add(new SubPart
              {
                Partcode = drBelvelinSubParts.Partcode.Trim(),
                Cadkey = drBelvelinSubParts.Cadkey.Trim(),
                Descript = drBelvelinSubParts.Descript.Trim(),
                Price = drBelvelinSubParts.Price,
                Prodcode = drBelvelinSubParts.Prodcode.Trim(),
                Groupcode = drBelvelinSubParts.Groupcode.Trim(),
                Qtyused = drBelvelinSubParts.Qtyused
              });
            }
          }
        }

        using (QuantumDataSetTableAdapters.UserSubPartsTableAdapter tablUserSubParts = new QuantumDataSetTableAdapters.UserSubPartsTableAdapter())
        {
          tablUserSubParts.Connection = sqlConn;
          using (QuantumDataSet.UserSubPartsDataTable dsUserSubParts = new QuantumDataSet.UserSubPartsDataTable())
          {
            tablUserSubParts.Fill(dsUserSubParts);
            UserSubParts = new BindingList<SubPart>();
            foreach (QuantumDataSet.UserSubPartsRow drUserSubParts in dsUserSubParts.Rows)
            {
              UserSubParts.Add(new SubPart
              {
                Partcode = drUserSubParts.Partcode.Trim(),
                Cadkey = drUserSubParts.Cadkey.Trim(),
                Descript = drUserSubParts.Descript.Trim(),
                Price = drUserSubParts.Price,
                Prodcode = drUserSubParts.Prodcode.Trim(),
                Groupcode = drUserSubParts.Groupcode.Trim(),
                Qtyused = drUserSubParts.Qtyused
              });
            }
          }
        }

        using (QuantumDataSetTableAdapters.ConfigBreakerPartsTableAdapter tablConfigBreakerParts = new QuantumDataSetTableAdapters.ConfigBreakerPartsTableAdapter())
        {
          tablConfigBreakerParts.Connection = sqlConn;
          using (QuantumDataSet.ConfigBreakerPartsDataTable dsConfigBreakerParts = new QuantumDataSet.ConfigBreakerPartsDataTable())
          {
            tablConfigBreakerParts.Fill(dsConfigBreakerParts);
            BreakerParts = new BindingList<PartTypeLink>();
            foreach (QuantumDataSet.ConfigBreakerPartsRow drConfigBreakerParts in dsConfigBreakerParts.Rows)
            {
              // Only the part code is trimmed; Type is numeric and copied as is.
              BreakerParts.Add(new PartTypeLink
              {
                Partcode = drConfigBreakerParts.Partcode.Trim(),
                Type = drConfigBreakerParts.Type
              });
            }
          }
        }

        using (QuantumDataSetTableAdapters.UserBreakerPartsTableAdapter tablUserBreakerParts = new QuantumDataSetTableAdapters.UserBreakerPartsTableAdapter())
        {
          tablUserBreakerParts.Connection = sqlConn;
          using (QuantumDataSet.UserBreakerPartsDataTable dsUserBreakerParts = new QuantumDataSet.UserBreakerPartsDataTable())
          {
            tablUserBreakerParts.Fill(dsUserBreakerParts);
            UserBreakerParts = new BindingList<PartTypeLink>();
            foreach (QuantumDataSet.UserBreakerPartsRow drUserBreakerParts in dsUserBreakerParts.Rows)
            {
              UserBreakerParts.Add(new PartTypeLink
              {
                Partcode = drUserBreakerParts.Partcode.Trim(),
                Type = drUserBreakerParts.Type
              });
            }
          }
        }

        using (QuantumDataSetTableAdapters.ConfigComponentPartsTableAdapter tablConfigComponentParts = new QuantumDataSetTableAdapters.ConfigComponentPartsTableAdapter())
        {
          tablConfigComponentParts.Connection = sqlConn;
          using (QuantumDataSet.ConfigComponentPartsDataTable dsConfigComponentParts = new QuantumDataSet.ConfigComponentPartsDataTable())
          {
            tablConfigComponentParts.Fill(dsConfigComponentParts);
            ComponentParts = new BindingList<PartTypeLink>();
            foreach (QuantumDataSet.ConfigComponentPartsRow drConfigComponentParts in dsConfigComponentParts.Rows)
            {
              ComponentParts.Add(new PartTypeLink
              {
                Partcode = drConfigComponentParts.Partcode.Trim(),
                Type = drConfigComponentParts.Type
              });
            }
          }
        }

        using (QuantumDataSetTableAdapters.UserComponentPartsTableAdapter tablUserComponentParts = new QuantumDataSetTableAdapters.UserComponentPartsTableAdapter())
        {
          tablUserComponentParts.Connection = sqlConn;
          using (QuantumDataSet.UserComponentPartsDataTable dsUserComponentParts = new QuantumDataSet.UserComponentPartsDataTable())
          {
            tablUserComponentParts.Fill(dsUserComponentParts);
            UserComponentParts = new BindingList<PartTypeLink>();
            foreach (QuantumDataSet.UserComponentPartsRow drUserComponentParts in dsUserComponentParts.Rows)
            {
              UserComponentParts.Add(new PartTypeLink
              {
                Partcode = drUserComponentParts.Partcode.Trim(),
                Type = drUserComponentParts.Type
              });
            }
          }
        }

        using (QuantumDataSetTableAdapters.ConfigComponentTypesTableAdapter tablConfigComponentTypes = new QuantumDataSetTableAdapters.ConfigComponentTypesTableAdapter())
        {
          tablConfigComponentTypes.Connection = sqlConn;
          using (QuantumDataSet.ConfigComponentTypesDataTable dsConfigComponentTypes = new QuantumDataSet.ConfigComponentTypesDataTable())
          {
            tablConfigComponentTypes.Fill(dsConfigComponentTypes);
            ComponentTypes = new BindingList<ComponentType>();
            foreach (QuantumDataSet.ConfigComponentTypesRow drConfigComponentTypes in dsConfigComponentTypes.Rows)
            {
              // Description is the only trimmed column; DisplayOrder, HasBreakers and IxviroSales
              // are copied unchanged.
              ComponentTypes.Add(new ComponentType
              {
                Type = drConfigComponentTypes.Type,
                Description = drConfigComponentTypes.Description.Trim(),
                DisplayOrder = drConfigComponentTypes.DisplayOrder,
                HasBreakers = drConfigComponentTypes.HasBreakers,
                IxviroSales = drConfigComponentTypes.IxviroSales
              });
            }
          }
        }

        using (QuantumDataSetTableAdapters.UserComponentTypesTableAdapter tablUserComponentTypes = new QuantumDataSetTableAdapters.UserComponentTypesTableAdapter())
        {
          tablUserComponentTypes.Connection = sqlConn;
          using (QuantumDataSet.UserComponentTypesDataTable dsUserComponentTypes = new QuantumDataSet.UserComponentTypesDataTable())
          {
            tablUserComponentTypes.Fill(dsUserComponentTypes);
            UserComponentTypes = new BindingList<ComponentType>();
            foreach (QuantumDataSet.UserComponentTypesRow drUserComponentTypes in dsUserComponentTypes.Rows)
            {
              // The user types table supplies no IxviroSales value, so every user type gets false
              // here.
              UserComponentTypes.Add(new ComponentType
              {
                Type = drUserComponentTypes.Type,
                Description = drUserComponentTypes.Description.Trim(),
                DisplayOrder = drUserComponentTypes.DisplayOrder,
                HasBreakers = drUserComponentTypes.HasBreakers,
                IxviroSales = false
              });
            }
          }
        }

        using (QuantumDataSetTableAdapters.ConfigBelvelinBreakersTableAdapter tablBelvelinBreakers = new QuantumDataSetTableAdapters.ConfigBelvelinBreakersTableAdapter())
        {
          tablBelvelinBreakers.Connection = sqlConn;
          using (QuantumDataSet.ConfigBelvelinBreakersDataTable dsBelvelinBreakers = new QuantumDataSet.ConfigBelvelinBreakersDataTable())
          {
            tablBelvelinBreakers.Fill(dsBelvelinBreakers);
            BelvelinBreakers = new BindingList<Breaker>();
            foreach (QuantumDataSet.ConfigBelvelinBreakersRow drBelvelinBreakers in dsBelvelinBreakers.Rows)
            {
              // Breakers add capacity, frame size, pole count and rating; all text columns are
              // trimmed while BreakCap is copied as is.
              BelvelinBreakers.Add(new Breaker
              {
                Partcode = drBelvelinBreakers.Partcode.Trim(),
                Cadkey = drBelvelinBreakers.Cadkey.Trim(),
                Descript = drBelvelinBreakers.Descript.Trim(),
                Price = drBelvelinBreakers.Price,
                Prodcode = drBelvelinBreakers.Prodcode.Trim(),
                BreakCap = drBelvelinBreakers.BreakCap,
                FrameSize = drBelvelinBreakers.FrameSize.Trim(),
                NoPoles = drBelvelinBreakers.NoPoles.Trim(),
                Rating = drBelvelinBreakers.Rating.Trim(),
              });
            }
          }
        }

        using (QuantumDataSetTableAdapters.UserBreakersTableAdapter tablUserBreakers = new QuantumDataSetTableAdapters.UserBreakersTableAdapter())
        {
          tablUserBreakers.Connection = sqlConn;
          using (QuantumDataSet.UserBreakersDataTable dsUserBreakers = new QuantumDataSet.UserBreakersDataTable())
          {
            tablUserBreakers.Fill(dsUserBreakers);
            UserBreakers = new BindingList<Breaker>();
            foreach (QuantumDataSet.UserBreakersRow drUserBreakers in dsUserBreakers.Rows)
            {
              UserBreakers.Add(new Breaker
              {
                Partcode = drUserBreakers.Partcode.Trim(),
                Cadkey = drUserBreakers.Cadkey.Trim(),
                Descript = drUserBreakers.Descript.Trim(),
                Price = drUserBreakers.Price,
                Prodcode = drUserBreakers.Prodcode.Trim(),
                BreakCap = drUserBreakers.BreakCap,
                FrameSize = drUserBreakers.FrameSize.Trim(),
                NoPoles = drUserBreakers.NoPoles.Trim(),
                Rating = drUserBreakers.Rating.Trim(),
              });
            }
          }
        }
        // Explicit close before the using block disposes the connection.
        sqlConn.Close();
      }
    }

    /// <summary>
    /// Writes the edited lists back by working on a copy of the database: Quantum.mdb is copied to
    /// Quantum.new, twelve tables in the copy are emptied and refilled from the lists, and only
    /// then does the copy replace the original. Any error before the swap leaves Quantum.mdb
    /// untouched. All fourteen lists except QuantumParts and QuantumSubParts must be non-null on
    /// this thread, so PopulateListsFromDatabase must have run here first.
    /// </summary>
    public static void PopulateDatabaseFromLists()
    {
      string strLocation = GetFolder();

      // Base name shared by the live file and the working copy; the extensions are appended below.
      string strDataBaseName = @"Quantum.";
      try
      {
        // File.Copy without overwrite throws when the target exists, so a copy left by an earlier
        // failed run is removed first.
        if (File.Exists(Path.Combine(strLocation, strDataBaseName + @"new")))
        {
          File.Delete(Path.Combine(strLocation, strDataBaseName + "new"));
        }
        File.Copy(Path.Combine(strLocation, strDataBaseName + "mdb"), Path.Combine(strLocation, strDataBaseName + "new"));

        // Points the connection at the copy by text replacement, so this works only if the
        // configured connection string contains the exact text "Quantum.mdb".
        using (OleDbConnection sqlConn = new OleDbConnection(Properties.Settings.Default.QuantumPartsDesignerConnectionString.Replace(strDataBaseName + "mdb", strDataBaseName + @"new")))
        {
          sqlConn.Open();

          //Empty Belvelin & User Tables
          using (OleDbCommand sqlCommand = new OleDbCommand("DELETE FROM CONFIGLYNNPARTS", sqlConn))
          {
            // Empties the twelve tables this method rewrites; the Quantum parts and sub parts
            // tables are not listed and keep the rows copied from the original.
            sqlCommand.ExecuteNonQuery();

            sqlCommand.CommandText = "DELETE FROM CONFIGLYNNSUBPARTS";
            sqlCommand.ExecuteNonQuery();

            sqlCommand.CommandText = "DELETE FROM USERPARTS";
            sqlCommand.ExecuteNonQuery();

            sqlCommand.CommandText = "DELETE FROM USERSUBPARTS";
            sqlCommand.ExecuteNonQuery();

            sqlCommand.CommandText = "DELETE FROM CONFIGLYNNBREAKERS";
            sqlCommand.ExecuteNonQuery();

            sqlCommand.CommandText = "DELETE FROM CONFIGCOMPONENTTYPES";
            sqlCommand.ExecuteNonQuery();

            sqlCommand.CommandText = "DELETE FROM USERCOMPONENTTYPES";
            sqlCommand.ExecuteNonQuery();

            sqlCommand.CommandText = "DELETE FROM USERCOMPONENTPARTS";
            sqlCommand.ExecuteNonQuery();

            sqlCommand.CommandText = "DELETE FROM CONFIGCOMPONENTPARTS";
            sqlCommand.ExecuteNonQuery();

            sqlCommand.CommandText = "DELETE FROM CONFIGBREAKERPARTS";
            sqlCommand.ExecuteNonQuery();

            sqlCommand.CommandText = "DELETE FROM USERBREAKERPARTS";
            sqlCommand.ExecuteNonQuery();

            sqlCommand.CommandText = "DELETE FROM USERBREAKERS";
            sqlCommand.ExecuteNonQuery();
          }

          //Populate CONFIGLYNNPARTS
          using (QuantumDataSetTableAdapters.ConfigBelvelinPartsTableAdapter tablBelvelinParts = new QuantumDataSetTableAdapters.ConfigBelvelinPartsTableAdapter())
          {
            tablBelvelinParts.Connection = sqlConn;
            using (QuantumDataSet.ConfigBelvelinPartsDataTable dsBelvelinParts = new QuantumDataSet.ConfigBelvelinPartsDataTable())
            {
              // The table was just emptied, so this fill loads no rows and the table starts blank.
              tablBelvelinParts.Fill(dsBelvelinParts);
              // One row is added per list item; a null list throws here, the catch below reports
              // it and the original database stays as it was.
              foreach (Part sqlPart in BelvelinParts)
              {
                QuantumDataSet.ConfigBelvelinPartsRow drBelvelinPart = (QuantumDataSet.ConfigBelvelinPartsRow)dsBelvelinParts.NewRow();
                drBelvelinPart.Partcode = sqlPart.Partcode;
                drBelvelinPart.Descript = sqlPart.Descript;
                drBelvelinPart.Prodcode = sqlPart.Prodcode;
                drBelvelinPart.Cadkey = sqlPart.Cadkey;
                drBelvelinPart.Price = sqlPart.Price;

                dsBelvelinParts.Rows.Add(drBelvelinPart);
              }
              // Writes all added rows in one call per table.
              tablBelvelinParts.Update(dsBelvelinParts);
            }
          }
          //Populate CONFIGLYNNSUBPARTS
          using (QuantumDataSetTableAdapters.ConfigBelvelinSubPartsTableAdapter tablBelvelinSubParts = new QuantumDataSetTableAdapters.ConfigBelvelinSubPartsTableAdapter())
          {
            tablBelvelinSubParts.Connection = sqlConn;
            using (QuantumDataSet.ConfigBelvelinSubPartsDataTable dsBelvelinSubParts = new QuantumDataSet.ConfigBelvelinSubPartsDataTable())
            {
              tablBelvelinSubParts.Fill(dsBelvelinSubParts);
              foreach (SubPart sqlSubPart in BelvelinSubParts)
              {
                QuantumDataSet.ConfigBelvelinSubPartsRow drBelvelinSubPart = (QuantumDataSet.ConfigBelvelinSubPartsRow)dsBelvelinSubParts.NewRow();
                drBelvelinSubPart.Partcode = sqlSubPart.Partcode;
                drBelvelinSubPart.Descript = sqlSubPart.Descript;
                drBelvelinSubPart.Prodcode = sqlSubPart.Prodcode;
                drBelvelinSubPart.Cadkey = sqlSubPart.Cadkey;
                drBelvelinSubPart.Price = sqlSubPart.Price;
                drBelvelinSubPart.Groupcode = sqlSubPart.Groupcode;
                // Qtyused is cast to short on the way in.
                drBelvelinSubPart.Qtyused = (short)sqlSubPart.Qtyused;

                dsBelvelinSubParts.Rows.Add(drBelvelinSubPart);
              }
              tablBelvelinSubParts.Update(dsBelvelinSubParts);
            }
          }

          //Populate USERPARTS
          using (QuantumDataSetTableAdapters.UserPartsTableAdapter tablUserParts = new QuantumDataSetTableAdapters.UserPartsTableAdapter())
          {
            tablUserParts.Connection = sqlConn;
            using (QuantumDataSet.UserPartsDataTable dsUserParts = new QuantumDataSet.UserPartsDataTable())
            {
              tablUserParts.Fill(dsUserParts);
              foreach (Part sqlPart in UserParts)
              {
                QuantumDataSet.UserPartsRow drUserPart = (QuantumDataSet.UserPartsRow)dsUserParts.NewRow();
                drUserPart.Partcode = sqlPart.Partcode;
                drUserPart.Descript = sqlPart.Descript;
                drUserPart.Prodcode = sqlPart.Prodcode;
                drUserPart.Cadkey = sqlPart.Cadkey;
                drUserPart.Price = sqlPart.Price;

                dsUserParts.Rows.Add(drUserPart);
              }
              tablUserParts.Update(dsUserParts);
            }
          }
          //Populate USERSUBPARTS
          using (QuantumDataSetTableAdapters.UserSubPartsTableAdapter tablUserSubParts = new QuantumDataSetTableAdapters.UserSubPartsTableAdapter())
          {
            tablUserSubParts.Connection = sqlConn;
            using (QuantumDataSet.UserSubPartsDataTable dsUserSubParts = new QuantumDataSet.UserSubPartsDataTable())
            {
              tablUserSubParts.Fill(dsUserSubParts);
              // User sub parts are written with the same column mapping as the Belvelin sub parts
              // above.
              foreach (SubPart sqlSubPart in UserSubParts)
              {
                QuantumDataSet.UserSubPartsRow drUserSubPart = (QuantumDataSet.UserSubPartsRow)dsUserSubParts.NewRow();
                drUserSubPart.Partcode = sqlSubPart.Partcode;
                drUserSubPart.Descript = sqlSubPart.Descript;
                drUserSubPart.Prodcode = sqlSubPart.Prodcode;
                drUserSubPart.Cadkey = sqlSubPart.Cadkey;
                drUserSubPart.Price = sqlSubPart.Price;
                drUserSubPart.Groupcode = sqlSubPart.Groupcode;
                drUserSubPart.Qtyused = (short)sqlSubPart.Qtyused;

                dsUserSubParts.Rows.Add(drUserSubPart);
              }
              tablUserSubParts.Update(dsUserSubParts);
            }
          }

          //Populate CONFIGBREAKERPARTS
          using (QuantumDataSetTableAdapters.ConfigBreakerPartsTableAdapter tablConfigBreakerParts = new QuantumDataSetTableAdapters.ConfigBreakerPartsTableAdapter())
          {
            tablConfigBreakerParts.Connection = sqlConn;
            using (QuantumDataSet.ConfigBreakerPartsDataTable dsConfigBreakerParts = new QuantumDataSet.ConfigBreakerPartsDataTable())
            {
              tablConfigBreakerParts.Fill(dsConfigBreakerParts);
              foreach (PartTypeLink sqlBreakerParts in BreakerParts)
              {
                QuantumDataSet.ConfigBreakerPartsRow drConfigBreakerParts = (QuantumDataSet.ConfigBreakerPartsRow)dsConfigBreakerParts.NewRow();
                drConfigBreakerParts.Partcode = sqlBreakerParts.Partcode;
                // Link types are cast to short for the database column.
                drConfigBreakerParts.Type = (short)sqlBreakerParts.Type;

                dsConfigBreakerParts.Rows.Add(drConfigBreakerParts);
              }
              tablConfigBreakerParts.Update(dsConfigBreakerParts);
            }
          }
          //Populate USERBREAKERPARTS
          using (QuantumDataSetTableAdapters.UserBreakerPartsTableAdapter tablUserBreakerParts = new QuantumDataSetTableAdapters.UserBreakerPartsTableAdapter())
          {
            tablUserBreakerParts.Connection = sqlConn;
            using (QuantumDataSet.UserBreakerPartsDataTable dsUserBreakerParts = new QuantumDataSet.UserBreakerPartsDataTable())
            {
              tablUserBreakerParts.Fill(dsUserBreakerParts);
              foreach (PartTypeLink sqlBreakerParts in UserBreakerParts)
              {
                QuantumDataSet.UserBreakerPartsRow drUserBreakerParts = (QuantumDataSet.UserBreakerPartsRow)dsUserBreakerParts.NewRow();
                drUserBreakerParts.Partcode = sqlBreakerParts.Partcode;
                drUserBreakerParts.Type = (short)sqlBreakerParts.Type;

                dsUserBreakerParts.Rows.Add(drUserBreakerParts);
              }
              tablUserBreakerParts.Update(dsUserBreakerParts);
            }
          }

          //Populate CONFIGCOMPONENTPARTS
          using (QuantumDataSetTableAdapters.ConfigComponentPartsTableAdapter tablConfigComponentParts = new QuantumDataSetTableAdapters.ConfigComponentPartsTableAdapter())
          {
            tablConfigComponentParts.Connection = sqlConn;
            using (QuantumDataSet.ConfigComponentPartsDataTable dsConfigComponentParts = new QuantumDataSet.ConfigComponentPartsDataTable())
            {
              tablConfigComponentParts.Fill(dsConfigComponentParts);
              foreach (PartTypeLink sqlComponentParts in ComponentParts)
              {
                QuantumDataSet.ConfigComponentPartsRow drConfigComponentParts = (QuantumDataSet.ConfigComponentPartsRow)dsConfigComponentParts.NewRow();
                drConfigComponentParts.Partcode = sqlComponentParts.Partcode;
                drConfigComponentParts.Type = (short)sqlComponentParts.Type;

                dsConfigComponentParts.Rows.Add(drConfigComponentParts);
              }
              tablConfigComponentParts.Update(dsConfigComponentParts);
            }
          }
          //Populate USERCOMPONENTPARTS
          using (QuantumDataSetTableAdapters.UserComponentPartsTableAdapter tablUserComponentParts = new QuantumDataSetTableAdapters.UserComponentPartsTableAdapter())
          {
            tablUserComponentParts.Connection = sqlConn;
            using (QuantumDataSet.UserComponentPartsDataTable dsUserComponentParts = new QuantumDataSet.UserComponentPartsDataTable())
            {
              tablUserComponentParts.Fill(dsUserComponentParts);
              foreach (PartTypeLink sqlComponentParts in UserComponentParts)
              {
                QuantumDataSet.UserComponentPartsRow drUserComponentParts = (QuantumDataSet.UserComponentPartsRow)dsUserComponentParts.NewRow();
                drUserComponentParts.Partcode = sqlComponentParts.Partcode;
                drUserComponentParts.Type = (short)sqlComponentParts.Type;

                dsUserComponentParts.Rows.Add(drUserComponentParts);
              }
              tablUserComponentParts.Update(dsUserComponentParts);
            }
          }

          //Populate CONFIGCOMPONENTTYPES
          using (QuantumDataSetTableAdapters.ConfigComponentTypesTableAdapter tablConfigComponentTypes = new QuantumDataSetTableAdapters.ConfigComponentTypesTableAdapter())
          {
            tablConfigComponentTypes.Connection = sqlConn;
            using (QuantumDataSet.ConfigComponentTypesDataTable dsConfigComponentTypes = new QuantumDataSet.ConfigComponentTypesDataTable())
            {
              tablConfigComponentTypes.Fill(dsConfigComponentTypes);
              foreach (ComponentType sqlType in ComponentTypes)
              {
                QuantumDataSet.ConfigComponentTypesRow drConfigComponentTypes = (QuantumDataSet.ConfigComponentTypesRow)dsConfigComponentTypes.NewRow();
                drConfigComponentTypes.Description = sqlType.Description;
                // Type and DisplayOrder are cast to short; IxviroSales is stored only for config
                // types.
                drConfigComponentTypes.Type = (short)sqlType.Type;
                drConfigComponentTypes.DisplayOrder = (short)sqlType.DisplayOrder;
                drConfigComponentTypes.HasBreakers = sqlType.HasBreakers;
                drConfigComponentTypes.IxviroSales = sqlType.IxviroSales;
                dsConfigComponentTypes.Rows.Add(drConfigComponentTypes);
              }
              tablConfigComponentTypes.Update(dsConfigComponentTypes);
            }
          }
          //Populate USERCOMPONENTTYPES
          using (QuantumDataSetTableAdapters.UserComponentTypesTableAdapter tablUserComponentTypes = new QuantumDataSetTableAdapters.UserComponentTypesTableAdapter())
          {
            tablUserComponentTypes.Connection = sqlConn;
            using (QuantumDataSet.UserComponentTypesDataTable dsUserComponentTypes = new QuantumDataSet.UserComponentTypesDataTable())
            {
              tablUserComponentTypes.Fill(dsUserComponentTypes);
              foreach (ComponentType sqlType in UserComponentTypes)
              {
                QuantumDataSet.UserComponentTypesRow drUserComponentTypes = (QuantumDataSet.UserComponentTypesRow)dsUserComponentTypes.NewRow();
                drUserComponentTypes.Description = sqlType.Description;
                drUserComponentTypes.Type = (short)sqlType.Type;
                drUserComponentTypes.DisplayOrder = (short)sqlType.DisplayOrder;
                // User types have no IxviroSales column, so that flag is not saved for them.
                drUserComponentTypes.HasBreakers = sqlType.HasBreakers;

                dsUserComponentTypes.Rows.Add(drUserComponentTypes);
              }
              tablUserComponentTypes.Update(dsUserComponentTypes);
            }
          }

          //Populate CONFIGLYNNBREAKERS
          using (QuantumDataSetTableAdapters.ConfigBelvelinBreakersTableAdapter tablConfigBelvelinBreakers = new QuantumDataSetTableAdapters.ConfigBelvelinBreakersTableAdapter())
          {
            tablConfigBelvelinBreakers.Connection = sqlConn;
            using (QuantumDataSet.ConfigBelvelinBreakersDataTable dsConfigBelvelinBreakers = new QuantumDataSet.ConfigBelvelinBreakersDataTable())
            {
              tablConfigBelvelinBreakers.Fill(dsConfigBelvelinBreakers);
              foreach (Breaker sqlBreaker in BelvelinBreakers)
              {
                QuantumDataSet.ConfigBelvelinBreakersRow drConfigBelvelinBreaker = (QuantumDataSet.ConfigBelvelinBreakersRow)dsConfigBelvelinBreakers.NewRow();
                drConfigBelvelinBreaker.Partcode = sqlBreaker.Partcode;
                drConfigBelvelinBreaker.Descript = sqlBreaker.Descript;
                drConfigBelvelinBreaker.Prodcode = sqlBreaker.Prodcode;
                drConfigBelvelinBreaker.Cadkey = sqlBreaker.Cadkey;
                drConfigBelvelinBreaker.Price = sqlBreaker.Price;
                // Breaker rows store every Breaker field, including the four breaker-only columns.
                drConfigBelvelinBreaker.BreakCap = sqlBreaker.BreakCap;
                drConfigBelvelinBreaker.FrameSize = sqlBreaker.FrameSize;
                drConfigBelvelinBreaker.NoPoles = sqlBreaker.NoPoles;
                drConfigBelvelinBreaker.Rating = sqlBreaker.Rating;

                dsConfigBelvelinBreakers.Rows.Add(drConfigBelvelinBreaker);
              }
              tablConfigBelvelinBreakers.Update(dsConfigBelvelinBreakers);
            }
          }
          //Populate USERBREAKERS
          using (QuantumDataSetTableAdapters.UserBreakersTableAdapter tablUserBreakers = new QuantumDataSetTableAdapters.UserBreakersTableAdapter())
          {
            tablUserBreakers.Connection = sqlConn;
            using (QuantumDataSet.UserBreakersDataTable dsUserBreakers = new QuantumDataSet.UserBreakersDataTable())
            {
              tablUserBreakers.Fill(dsUserBreakers);
              foreach (Breaker sqlBreaker in UserBreakers)
              {
                QuantumDataSet.UserBreakersRow drUserBreaker = (QuantumDataSet.UserBreakersRow)dsUserBreakers.NewRow();
                drUserBreaker.Partcode = sqlBreaker.Partcode;
                drUserBreaker.Descript = sqlBreaker.Descript;
                drUserBreaker.Prodcode = sqlBreaker.Prodcode;
                drUserBreaker.Cadkey = sqlBreaker.Cadkey;
                drUserBreaker.Price = sqlBreaker.Price;
                drUserBreaker.BreakCap = sqlBreaker.BreakCap;
                drUserBreaker.FrameSize = sqlBreaker.FrameSize;
                drUserBreaker.NoPoles = sqlBreaker.NoPoles;
                drUserBreaker.Rating = sqlBreaker.Rating;

                dsUserBreakers.Rows.Add(drUserBreaker);
              }
              tablUserBreakers.Update(dsUserBreakers);
            }
          }

          // The copy must be closed before the file move below, which cannot replace a file still
          // held open.
          sqlConn.Close();
        }
      }
      catch (Exception ex)
      {
        // A failure while building the copy shows the method name and message and returns, so
        // Quantum.mdb is not replaced; the partial Quantum.new remains until the next call deletes
        // it.
        XtraMessageBox.Show(@"PopulateDatabaseFromLists:" + ex.Message);
        return;
      }
      try
      {
        // File.Move cannot overwrite, so the original is deleted first; between the delete and the
        // move no Quantum.mdb exists.
        if (File.Exists(Path.Combine(strLocation, strDataBaseName + "mdb")))
        {
          File.Delete(Path.Combine(strLocation, strDataBaseName + "mdb"));
        }
        // Renames the finished copy, making it the live database.
        File.Move(Path.Combine(strLocation, strDataBaseName + "new"), Path.Combine(strLocation, strDataBaseName + "mdb"));
      }
      catch (Exception ex)
      {
        // A failure in the swap is reported separately; if the delete succeeded but the move
        // failed, the data remains only in Quantum.new.
        XtraMessageBox.Show(@"PopulateDatabaseFromLists:" + ex.Message);
      }
    }

    /// <summary>
    /// Exports six config and Belvelin tables from the live database into ExportData_*.xml files
    /// beside the program, the same names DownloadComponentUpdateFiles fetches and PopulateDataBase
    /// reads back. The Quantum and User tables are not exported. Exceptions are not caught here and
    /// reach the caller.
    /// </summary>
    public static void WriteDataSetXML()
    {
      string strLocation = GetFolder();

      using (OleDbConnection sqlConn = new OleDbConnection(Properties.Settings.Default.QuantumPartsDesignerConnectionString))
      {
        sqlConn.Open();

        //Belvelin Parts
        using (QuantumDataSetTableAdapters.ConfigBelvelinPartsTableAdapter tablBelvelinParts = new QuantumDataSetTableAdapters.ConfigBelvelinPartsTableAdapter())
        {
          tablBelvelinParts.Connection = sqlConn;
          using (QuantumDataSet.ConfigBelvelinPartsDataTable dsBelvelinParts = new QuantumDataSet.ConfigBelvelinPartsDataTable())
          {
            // Fills the typed table from the database so the export reflects the current stored
            // rows, not the in-memory lists.
            tablBelvelinParts.Fill(dsBelvelinParts);
            // Deletes any earlier export first, so a leftover file never mixes with the new
            // output.
            if (File.Exists(Path.Combine(strLocation, @"ExportData_BelvelinParts.xml")))
            {
              File.Delete(Path.Combine(strLocation, @"ExportData_BelvelinParts.xml"));
            }
            // WriteSchema puts the table schema in the file so ReadXml in PopulateDataBase can
            // rebuild the columns and types.
            dsBelvelinParts.WriteXml(Path.Combine(strLocation, @"ExportData_BelvelinParts.xml"), System.Data.XmlWriteMode.WriteSchema);
          }
        }

        using (QuantumDataSetTableAdapters.ConfigBelvelinSubPartsTableAdapter tablBelvelinSubParts = new QuantumDataSetTableAdapters.ConfigBelvelinSubPartsTableAdapter())
        {
          tablBelvelinSubParts.Connection = sqlConn;
          using (QuantumDataSet.ConfigBelvelinSubPartsDataTable dsBelvelinSubParts = new QuantumDataSet.ConfigBelvelinSubPartsDataTable())
          {
            tablBelvelinSubParts.Fill(dsBelvelinSubParts);
            if (File.Exists(Path.Combine(strLocation, @"ExportData_BelvelinSubParts.xml")))
            {
              File.Delete(Path.Combine(strLocation, @"ExportData_BelvelinSubParts.xml"));
            }
            dsBelvelinSubParts.WriteXml(Path.Combine(strLocation, @"ExportData_BelvelinSubParts.xml"), System.Data.XmlWriteMode.WriteSchema);
          }
        }

        //Breaker Parts
        using (QuantumDataSetTableAdapters.ConfigBreakerPartsTableAdapter tablBreakerPart = new QuantumDataSetTableAdapters.ConfigBreakerPartsTableAdapter())
        {
          tablBreakerPart.Connection = sqlConn;
          using (QuantumDataSet.ConfigBreakerPartsDataTable dsBreakerPart = new QuantumDataSet.ConfigBreakerPartsDataTable())
          {
            tablBreakerPart.Fill(dsBreakerPart);
            if (File.Exists(Path.Combine(strLocation, @"ExportData_BreakerParts.xml")))
            {
              File.Delete(Path.Combine(strLocation, @"ExportData_BreakerParts.xml"));
            }
            // Breaker part links are exported under the file name the component download expects.
            dsBreakerPart.WriteXml(Path.Combine(strLocation, @"ExportData_BreakerParts.xml"), System.Data.XmlWriteMode.WriteSchema);
          }
        }

        //Component Parts
        using (QuantumDataSetTableAdapters.ConfigComponentPartsTableAdapter tablComponentPart = new QuantumDataSetTableAdapters.ConfigComponentPartsTableAdapter())
        {
          tablComponentPart.Connection = sqlConn;
          using (QuantumDataSet.ConfigComponentPartsDataTable dsComponentPart = new QuantumDataSet.ConfigComponentPartsDataTable())
          {
            tablComponentPart.Fill(dsComponentPart);
            if (File.Exists(Path.Combine(strLocation, @"ExportData_ComponentParts.xml")))
            {
              File.Delete(Path.Combine(strLocation, @"ExportData_ComponentParts.xml"));
            }
            dsComponentPart.WriteXml(Path.Combine(strLocation, @"ExportData_ComponentParts.xml"), System.Data.XmlWriteMode.WriteSchema);
          }
        }

        //Export ComponentTypes
        using (QuantumDataSetTableAdapters.ConfigComponentTypesTableAdapter tablTypes = new QuantumDataSetTableAdapters.ConfigComponentTypesTableAdapter())
        {
          tablTypes.Connection = sqlConn;
          using (QuantumDataSet.ConfigComponentTypesDataTable dsTypes = new QuantumDataSet.ConfigComponentTypesDataTable())
          {
            tablTypes.Fill(dsTypes);
            if (File.Exists(Path.Combine(strLocation, @"ExportData_ComponentTypes.xml")))
            {
              File.Delete(Path.Combine(strLocation, @"ExportData_ComponentTypes.xml"));
            }
            // Component types are exported too; on import, this file's write time decides whether
            // the whole component set is reloaded.
            dsTypes.WriteXml(Path.Combine(strLocation, @"ExportData_ComponentTypes.xml"), System.Data.XmlWriteMode.WriteSchema);
          }
        }

        //Export BelvelinBreakers
        using (QuantumDataSetTableAdapters.ConfigBelvelinBreakersTableAdapter tablBreakers = new QuantumDataSetTableAdapters.ConfigBelvelinBreakersTableAdapter())
        {
          tablBreakers.Connection = sqlConn;
          using (QuantumDataSet.ConfigBelvelinBreakersDataTable dsBreakers = new QuantumDataSet.ConfigBelvelinBreakersDataTable())
          {
            tablBreakers.Fill(dsBreakers);
            if (File.Exists(Path.Combine(strLocation, @"ExportData_BelvelinBreakers.xml")))
            {
              File.Delete(Path.Combine(strLocation, @"ExportData_BelvelinBreakers.xml"));
            }
            dsBreakers.WriteXml(Path.Combine(strLocation, @"ExportData_BelvelinBreakers.xml"), System.Data.XmlWriteMode.WriteSchema);
          }
        }
        // Closes the connection once all six files are written.
        sqlConn.Close();
      }
    }

    /// <summary>
    /// Uploads one local file to an FTP folder, asking the user to retry after each failed attempt
    /// until it succeeds or they choose No. strWebName gives the remote file name and falls back to
    /// the local file name when empty; deleteFile, true by default, removes the local file after
    /// the loop ends. Nothing happens when the local file does not exist, and other errors are
    /// shown in a message box.
    /// </summary>
    public static void UploadFTPFile(string strFileName, string strWebName, string strFTPAddress, string strFTPFolder, string strFTPUser, string strFTPPass, bool deleteFile = true)
    {
      try
      {
        if (File.Exists(strFileName))
        {
          // Normalises the host part: address "a/" with folder "b/" becomes "a/b", so exactly one
          // slash separates it from the file name added later.
          if (strFTPAddress.EndsWith(@"/"))
          {
            strFTPAddress = strFTPAddress.Substring(0, strFTPAddress.Length - 1);
          }

          // An empty folder leaves the address as the bare host.
          if (strFTPFolder.Length > 0)
          {
            strFTPAddress = strFTPAddress + @"/" + strFTPFolder;
            if (strFTPAddress.EndsWith(@"/"))
            {
              strFTPAddress = strFTPAddress.Substring(0, strFTPAddress.Length - 1);
            }
          }

          FileInfo fileInfo = new FileInfo(strFileName);

          // Stays true until an upload succeeds or the user declines a retry.
          bool bLoop = true;
          while (bLoop)
          {
            bLoop = true;
            try
            {
              // Only the first pass can see an empty name; after it is filled, retries reuse it.
              if (strWebName.Length == 0)
              {
                strWebName = fileInfo.Name;
              }

              //Create FTP Request.
              FtpWebRequest request = (FtpWebRequest)WebRequest.Create(@"ftp://" + strFTPAddress + @"/" + strWebName);
              // The user name and password are sent with every attempt; each retry builds a new
              // request because an FtpWebRequest can be used only once.
              request.Credentials = new NetworkCredential(strFTPUser, strFTPPass);
              // UploadFile stores the file under the given remote name.
              request.Method = WebRequestMethods.Ftp.UploadFile;

              // Asks for the control connection to be closed after this request rather than kept
              // for reuse.
              request.KeepAlive = false;

              //use binary to support both text and binary files
              byte[] fileContents = File.ReadAllBytes(fileInfo.FullName);

              //get a reference to the stream
              using (Stream requestStream = request.GetRequestStream())
              {
                //write the content
                requestStream.Write(fileContents, 0, fileContents.Length);

                // Closes the upload stream, which sends the end of the file; the using block would
                // also dispose it on error.
                requestStream.Close();
              }

              // Reached only when the whole file was written without an exception, ending the
              // retry loop.
              bLoop = false;
            }
            catch
            {
              // Any error in building or sending the request asks the user; Yes repeats the full
              // upload from the start, No ends the loop.
              if (XtraMessageBox.Show("Upload Error, Retry Upload ?", "Upload", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
              {
                bLoop = false;
              }

            }
          }

          // Runs after the loop ends, whichever way it ended.
          if (deleteFile)
          {
            File.Delete(strFileName);
          }
        }
      }
      catch (Exception ex)
      {
        // Errors outside the retry loop, such as a failed local delete, are shown with their
        // message and not rethrown.
        XtraMessageBox.Show(ex.Message);
      }
    }
  }
}
