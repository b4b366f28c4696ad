// Stand-in for the Jet OLE DB provider (System.Data.OleDb), whose Mono types throw
// NotImplementedException. Compiled into the program, so these types are the ones used (CS0436).
// The "Access" database is an SQLite file, reached through Mono.Data.Sqlite: the connection
// string's Data Source names it, |DataDirectory| being the program's folder and a backslash a
// path separator; the Provider is ignored. Only what the program calls is here.
using System;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
  class OleDbConnection : IDisposable
  {
    /// <summary>The SQLite connection this one hands on to (the table adapters use it).</summary>
    internal readonly SqliteConnection Inner;

    public OleDbConnection(string connectionString)
    {
      DbConnectionStringBuilder parts = new DbConnectionStringBuilder { ConnectionString = connectionString };
      string folder = Path.GetDirectoryName(typeof(OleDbConnection).Assembly.Location);
      string file = ((string)parts["Data Source"]).Replace("|DataDirectory|", folder).Replace('\\', Path.DirectorySeparatorChar);
      Inner = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
    }

    public void Open()
    {
      Inner.Open();
    }

    /// <summary>Closes the SQLite file, so it can be deleted or replaced at once.</summary>
    public void Close()
    {
      Inner.Close();
    }

    public void Dispose()
    {
      Inner.Dispose();
    }
  }

  class OleDbCommand : IDisposable
  {
    readonly SqliteCommand inner;

    public OleDbCommand(string commandText, OleDbConnection connection)
    {
      inner = new SqliteCommand(commandText, connection.Inner);
    }

    public string CommandText
    {
      get { return inner.CommandText; }
      set { inner.CommandText = value; }
    }

    public int ExecuteNonQuery()
    {
      return inner.ExecuteNonQuery();
    }

    public void Dispose()
    {
      inner.Dispose();
    }
  }
}
