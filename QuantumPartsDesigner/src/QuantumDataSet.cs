/*
 * Defines one typed DataTable and row class per database table, plus one adapter per table that
 * loads and saves it. Every table derives from Table<TRow>, which adds columns from a flat
 * name/type array and makes each new row an instance of the table's own row class. The row classes
 * read and write columns by name with typed casts. For each call, a TableAdapter builds a Sqlite
 * data adapter over SELECT * on the table's name: Fill loads rows, and Update sends the table's
 * added, changed and deleted rows back through commands made by a command builder.
 */
using System;
using System.Data;

namespace QuantumPartsDesigner
{
  /// <summary>
  /// The typed tables of Quantum.mdb (schema in Quantum.sql). Each DataTable's TableName is the
  /// database table's name, so WriteXml and ReadXml files of a table fit each other.
  /// </summary>
  static class QuantumDataSet
  {
    /// <summary>
    /// Base of every typed table: the constructor takes the database table name, a row factory and
    /// the column pairs, and the two overrides make DataTable create TRow instances.
    /// </summary>
    public abstract class Table<TRow> : DataTable where TRow : DataRow
    {
      /// <summary>
      /// Kept because NewRowFromBuilder runs each time the table makes a row, not only at
      /// construction.
      /// </summary>
      readonly Func<DataRowBuilder, TRow> newRow;

      protected Table(string name, Func<DataRowBuilder, TRow> newRow, params object[] columns) : base(name)
      {
        this.newRow = newRow;
        // Columns come in pairs, with the name at the even index and the type after it;
        // LinkColumns gives Partcode as string at i = 0 and Type as short at i = 2. Every array
        // below has an even length, and a pair out of order fails at the cast.
        for (int i = 0; i < columns.Length; i += 2)
          Columns.Add((string)columns[i], (Type)columns[i + 1]);
      }

      /// <summary>
      /// Tells DataTable which row class this table holds.
      /// </summary>
      protected override Type GetRowType() { return typeof(TRow); }

      /// <summary>
      /// Hands row creation to the factory, so rows from NewRow are TRow and their typed properties
      /// can be used.
      /// </summary>
      protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return newRow(builder); }
    }

    /// <summary>
    /// Column lists shared by every table of the same shape; their order is the column order of
    /// each table, and each name must match the indexer key of a row property.
    /// </summary>
    static readonly object[] PartColumns = { "Partcode", typeof(string), "Descript", typeof(string), "Prodcode", typeof(string), "Cadkey", typeof(string), "Price", typeof(decimal) };
    /// <summary>
    /// The part columns, with Groupcode first and Qtyused before Price.
    /// </summary>
    static readonly object[] SubPartColumns = { "Groupcode", typeof(string), "Partcode", typeof(string), "Descript", typeof(string), "Prodcode", typeof(string), "Cadkey", typeof(string), "Qtyused", typeof(short), "Price", typeof(decimal) };
    /// <summary>
    /// The five part columns followed by four breaker columns.
    /// </summary>
    static readonly object[] BreakerColumns = { "Partcode", typeof(string), "Descript", typeof(string), "Prodcode", typeof(string), "Cadkey", typeof(string), "Price", typeof(decimal),
      "BreakCap", typeof(int), "FrameSize", typeof(string), "NoPoles", typeof(string), "Rating", typeof(string) };
    static readonly object[] UpdatedColumns = { "Date", typeof(DateTime), "Time", typeof(DateTime) };
    static readonly object[] LinkColumns = { "Partcode", typeof(string), "Type", typeof(short) };
    static readonly object[] UserTypeColumns = { "Description", typeof(string), "Type", typeof(short), "DisplayOrder", typeof(short), "HasBreakers", typeof(bool) };
    /// <summary>
    /// The four UserTypeColumns plus one more bool column; this list backs ConfigTypeRow, while
    /// UserTypeColumns backs TypeRow.
    /// </summary>
    static readonly object[] ConfigTypeColumns = { "Description", typeof(string), "Type", typeof(short), "DisplayOrder", typeof(short), "HasBreakers", typeof(bool), "IxviroSales", typeof(bool) };

    /// <summary>
    /// Typed view of the five part columns; each getter casts the stored value, so a DBNull in a
    /// column makes its getter throw InvalidCastException.
    /// </summary>
    public class PartRow : DataRow
    {
      internal PartRow(DataRowBuilder builder) : base(builder) { }
      public string Partcode { get { return (string)this["Partcode"]; } set { this["Partcode"] = value; } }
      public string Descript { get { return (string)this["Descript"]; } set { this["Descript"] = value; } }
      public string Prodcode { get { return (string)this["Prodcode"]; } set { this["Prodcode"] = value; } }
      public string Cadkey { get { return (string)this["Cadkey"]; } set { this["Cadkey"] = value; } }
      public decimal Price { get { return (decimal)this["Price"]; } set { this["Price"] = value; } }
    }

    /// <summary>
    /// Inherits the five part properties, which work here because SubPartColumns contains the same
    /// five names.
    /// </summary>
    public class SubPartRow : PartRow
    {
      internal SubPartRow(DataRowBuilder builder) : base(builder) { }
      public string Groupcode { get { return (string)this["Groupcode"]; } set { this["Groupcode"] = value; } }
      /// <summary>
      /// The getter unboxes as short, which matches the typeof(short) the column is made with; a
      /// column made with another type would make this cast throw.
      /// </summary>
      public short Qtyused { get { return (short)this["Qtyused"]; } set { this["Qtyused"] = value; } }
    }

    public class BreakerRow : PartRow
    {
      internal BreakerRow(DataRowBuilder builder) : base(builder) { }
      /// <summary>
      /// BreakCap is the only int column; the other three breaker fields are strings.
      /// </summary>
      public int BreakCap { get { return (int)this["BreakCap"]; } set { this["BreakCap"] = value; } }
      public string FrameSize { get { return (string)this["FrameSize"]; } set { this["FrameSize"] = value; } }
      public string NoPoles { get { return (string)this["NoPoles"]; } set { this["NoPoles"] = value; } }
      public string Rating { get { return (string)this["Rating"]; } set { this["Rating"] = value; } }
    }

    public class UpdatedRow : DataRow
    {
      internal UpdatedRow(DataRowBuilder builder) : base(builder) { }
      /// <summary>
      /// Date and Time are both DateTime columns, read separately.
      /// </summary>
      public DateTime Date { get { return (DateTime)this["Date"]; } set { this["Date"] = value; } }
      public DateTime Time { get { return (DateTime)this["Time"]; } set { this["Time"] = value; } }
    }

    public class LinkRow : DataRow
    {
      internal LinkRow(DataRowBuilder builder) : base(builder) { }
      public string Partcode { get { return (string)this["Partcode"]; } set { this["Partcode"] = value; } }
      /// <summary>
      /// Unboxed as short to match LinkColumns.
      /// </summary>
      public short Type { get { return (short)this["Type"]; } set { this["Type"] = value; } }
    }

    public class TypeRow : DataRow
    {
      internal TypeRow(DataRowBuilder builder) : base(builder) { }
      public string Description { get { return (string)this["Description"]; } set { this["Description"] = value; } }
      public short Type { get { return (short)this["Type"]; } set { this["Type"] = value; } }
      public short DisplayOrder { get { return (short)this["DisplayOrder"]; } set { this["DisplayOrder"] = value; } }
      public bool HasBreakers { get { return (bool)this["HasBreakers"]; } set { this["HasBreakers"] = value; } }
    }

    /// <summary>
    /// Adds the one column that only ConfigTypeColumns has, so only a table built from that list
    /// can hold this row.
    /// </summary>
    public class ConfigTypeRow : TypeRow
    {
      internal ConfigTypeRow(DataRowBuilder builder) : base(builder) { }
      public bool IxviroSales { get { return (bool)this["IxviroSales"]; } set { this["IxviroSales"] = value; } }
    }

    /// <summary>
    /// One empty subclass per database table, so each Table&lt;TRow&gt; gets a distinct row type;
    /// all behaviour comes from the chosen base row class.
    /// </summary>
    public class ConfigQuantumPartsRow : PartRow { internal ConfigQuantumPartsRow(DataRowBuilder b) : base(b) { } }
    public class ConfigQuantumSubPartsRow : SubPartRow { internal ConfigQuantumSubPartsRow(DataRowBuilder b) : base(b) { } }
    public class ConfigQuantumDataUpdatedRow : UpdatedRow { internal ConfigQuantumDataUpdatedRow(DataRowBuilder b) : base(b) { } }
    public class ConfigBelvelinPartsRow : PartRow { internal ConfigBelvelinPartsRow(DataRowBuilder b) : base(b) { } }
    public class ConfigBelvelinSubPartsRow : SubPartRow { internal ConfigBelvelinSubPartsRow(DataRowBuilder b) : base(b) { } }
    public class ConfigBelvelinBreakersRow : BreakerRow { internal ConfigBelvelinBreakersRow(DataRowBuilder b) : base(b) { } }
    public class ConfigBelvelinDataUpdatedRow : UpdatedRow { internal ConfigBelvelinDataUpdatedRow(DataRowBuilder b) : base(b) { } }
    /// <summary>
    /// Derives from ConfigTypeRow to match ConfigTypeColumns, while UserComponentTypesRow derives
    /// from TypeRow to match UserTypeColumns.
    /// </summary>
    public class ConfigComponentTypesRow : ConfigTypeRow { internal ConfigComponentTypesRow(DataRowBuilder b) : base(b) { } }
    public class ConfigComponentPartsRow : LinkRow { internal ConfigComponentPartsRow(DataRowBuilder b) : base(b) { } }
    public class ConfigBreakerPartsRow : LinkRow { internal ConfigBreakerPartsRow(DataRowBuilder b) : base(b) { } }
    public class UserPartsRow : PartRow { internal UserPartsRow(DataRowBuilder b) : base(b) { } }
    public class UserSubPartsRow : SubPartRow { internal UserSubPartsRow(DataRowBuilder b) : base(b) { } }
    public class UserBreakersRow : BreakerRow { internal UserBreakersRow(DataRowBuilder b) : base(b) { } }
    public class UserComponentTypesRow : TypeRow { internal UserComponentTypesRow(DataRowBuilder b) : base(b) { } }
    public class UserComponentPartsRow : LinkRow { internal UserComponentPartsRow(DataRowBuilder b) : base(b) { } }
    public class UserBreakerPartsRow : LinkRow { internal UserBreakerPartsRow(DataRowBuilder b) : base(b) { } }

    /// <summary>
    /// Each table passes its database table name, a lambda that calls its row class's internal
    /// constructor, and the column list for its shape.
    /// </summary>
    public class ConfigQuantumPartsDataTable : Table<ConfigQuantumPartsRow> { public ConfigQuantumPartsDataTable() : base("CONFIGQUANTUMPARTS", b => new ConfigQuantumPartsRow(b), PartColumns) { } }
    public class ConfigQuantumSubPartsDataTable : Table<ConfigQuantumSubPartsRow> { public ConfigQuantumSubPartsDataTable() : base("CONFIGQUANTUMSUBPARTS", b => new ConfigQuantumSubPartsRow(b), SubPartColumns) { } }
    public class ConfigQuantumDataUpdatedDataTable : Table<ConfigQuantumDataUpdatedRow> { public ConfigQuantumDataUpdatedDataTable() : base("CONFIGQUANTUMDATAUPDATED", b => new ConfigQuantumDataUpdatedRow(b), UpdatedColumns) { } }
    /// <summary>
    /// The name string, not the class name, is the table that the adapter's SELECT reads.
    /// </summary>
    public class ConfigBelvelinPartsDataTable : Table<ConfigBelvelinPartsRow> { public ConfigBelvelinPartsDataTable() : base("CONFIGLYNNPARTS", b => new ConfigBelvelinPartsRow(b), PartColumns) { } }
    public class ConfigBelvelinSubPartsDataTable : Table<ConfigBelvelinSubPartsRow> { public ConfigBelvelinSubPartsDataTable() : base("CONFIGLYNNSUBPARTS", b => new ConfigBelvelinSubPartsRow(b), SubPartColumns) { } }
    public class ConfigBelvelinBreakersDataTable : Table<ConfigBelvelinBreakersRow> { public ConfigBelvelinBreakersDataTable() : base("CONFIGLYNNBREAKERS", b => new ConfigBelvelinBreakersRow(b), BreakerColumns) { } }
    public class ConfigBelvelinDataUpdatedDataTable : Table<ConfigBelvelinDataUpdatedRow> { public ConfigBelvelinDataUpdatedDataTable() : base("CONFIGLYNNDATAUPDATED", b => new ConfigBelvelinDataUpdatedRow(b), UpdatedColumns) { } }
    /// <summary>
    /// Built from ConfigTypeColumns, unlike UserComponentTypesDataTable, which uses
    /// UserTypeColumns.
    /// </summary>
    public class ConfigComponentTypesDataTable : Table<ConfigComponentTypesRow> { public ConfigComponentTypesDataTable() : base("CONFIGCOMPONENTTYPES", b => new ConfigComponentTypesRow(b), ConfigTypeColumns) { } }
    public class ConfigComponentPartsDataTable : Table<ConfigComponentPartsRow> { public ConfigComponentPartsDataTable() : base("CONFIGCOMPONENTPARTS", b => new ConfigComponentPartsRow(b), LinkColumns) { } }
    public class ConfigBreakerPartsDataTable : Table<ConfigBreakerPartsRow> { public ConfigBreakerPartsDataTable() : base("CONFIGBREAKERPARTS", b => new ConfigBreakerPartsRow(b), LinkColumns) { } }
    public class UserPartsDataTable : Table<UserPartsRow> { public UserPartsDataTable() : base("USERPARTS", b => new UserPartsRow(b), PartColumns) { } }
    public class UserSubPartsDataTable : Table<UserSubPartsRow> { public UserSubPartsDataTable() : base("USERSUBPARTS", b => new UserSubPartsRow(b), SubPartColumns) { } }
    public class UserBreakersDataTable : Table<UserBreakersRow> { public UserBreakersDataTable() : base("USERBREAKERS", b => new UserBreakersRow(b), BreakerColumns) { } }
    public class UserComponentTypesDataTable : Table<UserComponentTypesRow> { public UserComponentTypesDataTable() : base("USERCOMPONENTTYPES", b => new UserComponentTypesRow(b), UserTypeColumns) { } }
    public class UserComponentPartsDataTable : Table<UserComponentPartsRow> { public UserComponentPartsDataTable() : base("USERCOMPONENTPARTS", b => new UserComponentPartsRow(b), LinkColumns) { } }
    public class UserBreakerPartsDataTable : Table<UserBreakerPartsRow> { public UserBreakerPartsDataTable() : base("USERBREAKERPARTS", b => new UserBreakerPartsRow(b), LinkColumns) { } }
  }
}

namespace QuantumPartsDesigner.QuantumDataSetTableAdapters
{
  using System.Data.OleDb;
  using Mono.Data.Sqlite;

  /// <summary>
  /// Fills a typed table from its database table and saves its added, changed and deleted rows
  /// back (SQL made by the command builder, with parameters).
  /// </summary>
  abstract class TableAdapter<TTable> : IDisposable where TTable : DataTable
  {
    /// <summary>
    /// Must be set before Fill or Update, because each call reads Connection.Inner when it builds
    /// its adapter.
    /// </summary>
    public OleDbConnection Connection { get; set; }
    /// <summary>
    /// True by default, so Fill replaces the table's rows; false makes Fill add the loaded rows to
    /// those already there.
    /// </summary>
    public bool ClearBeforeFill { get; set; } = true;

    /// <summary>
    /// Makes a new adapter per call over SELECT * FROM plus the table's name, for example SELECT *
    /// FROM USERPARTS for a UserPartsDataTable.
    /// </summary>
    SqliteDataAdapter Adapter(TTable table)
    {
      return new SqliteDataAdapter("SELECT * FROM " + table.TableName, Connection.Inner);
    }

    /// <summary>
    /// Returns the count that adapter.Fill reports for the rows loaded; the adapter and its select
    /// command are disposed when the call ends.
    /// </summary>
    public int Fill(TTable table)
    {
      if (ClearBeforeFill)
        table.Clear();
      using (SqliteDataAdapter adapter = Adapter(table))
      using (adapter.SelectCommand)
        return adapter.Fill(table);
    }

    /// <summary>
    /// Sends the rows whose RowState is Added, Modified or Deleted. The command builder, created
    /// before adapter.Update, supplies the insert, update and delete commands from the SELECT's
    /// schema, and the update and delete commands need a key column in that schema. Returns the
    /// number of rows affected.
    /// </summary>
    public int Update(TTable table)
    {
      using (SqliteDataAdapter adapter = Adapter(table))
      using (adapter.SelectCommand)
      using (SqliteCommandBuilder builder = new SqliteCommandBuilder(adapter))
        return adapter.Update(table);
    }

    /// <summary>
    /// Releases nothing: each call disposes what it creates, and the Connection is left to whoever
    /// set it.
    /// </summary>
    public void Dispose() { }
  }

  /// <summary>
  /// Each adapter only fixes the table type; all behaviour is in TableAdapter&lt;TTable&gt;.
  /// </summary>
  class ConfigQuantumPartsTableAdapter : TableAdapter<QuantumDataSet.ConfigQuantumPartsDataTable> { }
  class ConfigQuantumSubPartsTableAdapter : TableAdapter<QuantumDataSet.ConfigQuantumSubPartsDataTable> { }
  class ConfigQuantumDataUpdatedTableAdapter : TableAdapter<QuantumDataSet.ConfigQuantumDataUpdatedDataTable> { }
  class ConfigBelvelinPartsTableAdapter : TableAdapter<QuantumDataSet.ConfigBelvelinPartsDataTable> { }
  class ConfigBelvelinSubPartsTableAdapter : TableAdapter<QuantumDataSet.ConfigBelvelinSubPartsDataTable> { }
  class ConfigBelvelinBreakersTableAdapter : TableAdapter<QuantumDataSet.ConfigBelvelinBreakersDataTable> { }
  class ConfigBelvelinDataUpdatedTableAdapter : TableAdapter<QuantumDataSet.ConfigBelvelinDataUpdatedDataTable> { }
  class ConfigComponentTypesTableAdapter : TableAdapter<QuantumDataSet.ConfigComponentTypesDataTable> { }
  class ConfigComponentPartsTableAdapter : TableAdapter<QuantumDataSet.ConfigComponentPartsDataTable> { }
  class ConfigBreakerPartsTableAdapter : TableAdapter<QuantumDataSet.ConfigBreakerPartsDataTable> { }
  class UserPartsTableAdapter : TableAdapter<QuantumDataSet.UserPartsDataTable> { }
  class UserSubPartsTableAdapter : TableAdapter<QuantumDataSet.UserSubPartsDataTable> { }
  class UserBreakersTableAdapter : TableAdapter<QuantumDataSet.UserBreakersDataTable> { }
  class UserComponentTypesTableAdapter : TableAdapter<QuantumDataSet.UserComponentTypesDataTable> { }
  class UserComponentPartsTableAdapter : TableAdapter<QuantumDataSet.UserComponentPartsDataTable> { }
  class UserBreakerPartsTableAdapter : TableAdapter<QuantumDataSet.UserBreakerPartsDataTable> { }
}
