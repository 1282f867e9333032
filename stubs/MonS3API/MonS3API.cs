// Stand-in for MonS3API, the accounting system's data API, which no registry serves. An agenda is a
// folder: agenda.xml holds the Years table (Ext, Year, DateTo) and each year is a DataSet XML file
// <Ext>.xml, written back with its schema after every change. Only the members lcs3view calls.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MonS3API
{
    public enum MonS3APIColumnDataType { Bool, Date, DateTime, Time, Decimal, Guid, Blob, Short, Int, String }

    public enum MonS3APIDataWhereOperator { Equal }

    public sealed class MonS3APIYear
    {
        public string Ext { get; internal set; }
        public int Year { get; internal set; }
        public DateTime DateTo { get; internal set; }
    }

    public sealed class MonS3APIDataAgenda
    {
        readonly string folder;
        readonly List<MonS3APIYear> years = new List<MonS3APIYear>();

        public MonS3APIDataAgenda(string folder)
        {
            this.folder = folder;
            DataSet data = new DataSet();
            data.ReadXml(Path.Combine(folder, "agenda.xml"));
            foreach (DataRow row in data.Tables["Years"].Rows)
                years.Add(new MonS3APIYear { Ext = (string)row["Ext"], Year = (int)row["Year"], DateTo = (DateTime)row["DateTo"] });
        }

        public List<MonS3APIYear> GetYearList()
        {
            return years;
        }

        public MonS3APIDataBase OpenDatabase(MonS3APIYear year)
        {
            return new MonS3APIDataBase(Path.Combine(folder, year.Ext + ".xml"));
        }
    }

    public sealed class MonS3APIDataBase
    {
        readonly string path;
        readonly DataSet data = new DataSet();

        public MonS3APIDataBase(string path)
        {
            this.path = path;
            data.ReadXml(path);
        }

        public MonS3APITableColumnList GetTableColumns(string table)
        {
            MonS3APITableColumnList columns = new MonS3APITableColumnList();
            foreach (DataColumn column in data.Tables[table].Columns)
                columns.Add(new MonS3APITableColumn { Name = column.ColumnName, DataType = TypeOf(column.DataType) });
            return columns;
        }

        static MonS3APIColumnDataType TypeOf(Type type)
        {
            if (type == typeof(bool)) return MonS3APIColumnDataType.Bool;
            if (type == typeof(DateTime)) return MonS3APIColumnDataType.DateTime;
            if (type == typeof(TimeSpan)) return MonS3APIColumnDataType.Time;
            if (type == typeof(decimal)) return MonS3APIColumnDataType.Decimal;
            if (type == typeof(Guid)) return MonS3APIColumnDataType.Guid;
            if (type == typeof(short)) return MonS3APIColumnDataType.Short;
            if (type == typeof(int)) return MonS3APIColumnDataType.Int;
            return MonS3APIColumnDataType.String;
        }

        List<DataRow> Find(string table, MonS3APIDataWhereList where)
        {
            DataTable source = data.Tables[table];
            return source.Rows.Cast<DataRow>().Where(row => where.All(w =>
                row[w.Column].Equals(Convert.ChangeType(w.Value.Raw, source.Columns[w.Column].DataType, CultureInfo.InvariantCulture)))).ToList();
        }

        /// <summary>
        /// The rows matching every where entry, from start, at most count (-1: all); every column is
        /// readable whatever what names, and sort is not applied.
        /// </summary>
        public MonS3APIDataSelectResult GetRows(string table, MonS3APIDataWhatList what, MonS3APIDataWhereList where,
            MonS3APIDataSortList sort, int start, int count)
        {
            IEnumerable<DataRow> rows = Find(table, where).Skip(start);
            return new MonS3APIDataSelectResult(count < 0 ? rows.ToList() : rows.Take(count).ToList());
        }

        public bool GetRowExists(string table, MonS3APIDataWhereList where)
        {
            return Find(table, where).Count > 0;
        }

        public int UpdateRows(string table, MonS3APIDataValueList values, MonS3APIDataWhereList where)
        {
            List<DataRow> rows = Find(table, where);
            foreach (DataRow row in rows)
                foreach (KeyValuePair<string, MonS3APIValue> value in values)
                    row[value.Key] = value.Value.Raw;
            Save();
            return rows.Count;
        }

        public bool AddRow(string table, MonS3APIDataValueList values)
        {
            DataRow row = data.Tables[table].NewRow();
            foreach (KeyValuePair<string, MonS3APIValue> value in values)
                row[value.Key] = value.Value.Raw;
            data.Tables[table].Rows.Add(row);
            Save();
            return true;
        }

        void Save()
        {
            data.WriteXml(path, XmlWriteMode.WriteSchema);
        }
    }

    public sealed class MonS3APIDataSelectResult
    {
        readonly List<DataRow> rows;
        int position = -1;

        internal MonS3APIDataSelectResult(List<DataRow> rows)
        {
            this.rows = rows;
        }

        public int Count { get { return rows.Count; } }

        public bool Next()
        {
            return ++position < rows.Count;
        }

        public MonS3APIValue GetColByName(string name)
        {
            return new MonS3APIValue(rows[position][name]);
        }
    }

    public sealed class MonS3APIValue
    {
        internal readonly object Raw;

        internal MonS3APIValue(object raw)
        {
            Raw = raw;
        }

        public static MonS3APIValue CreateString(string value) { return new MonS3APIValue(value); }
        public static MonS3APIValue CreateInt(int value) { return new MonS3APIValue(value); }

        public string AsString { get { return Convert.ToString(Raw, CultureInfo.InvariantCulture); } }
        public int AsInt { get { return Convert.ToInt32(Raw); } }
        public long AsInt64 { get { return Convert.ToInt64(Raw); } }
        public decimal AsDecimal { get { return Convert.ToDecimal(Raw); } }
        public bool AsBool { get { return Convert.ToBoolean(Raw); } }
        public DateTime AsDateTime { get { return Convert.ToDateTime(Raw); } }
        public TimeSpan AsTime { get { return (TimeSpan)Raw; } }
    }

    public sealed class MonS3APITableColumn
    {
        public string Name { get; internal set; }
        public MonS3APIColumnDataType DataType { get; internal set; }
    }

    public sealed class MonS3APITableColumnList : List<MonS3APITableColumn>
    {
        public MonS3APITableColumn GetByName(string name)
        {
            return Find(column => column.Name == name);
        }
    }

    public sealed class MonS3APIDataWhat
    {
        public string Value { get; internal set; }
    }

    /// <summary>AddAll adds the one entry "*", which stands for every column.</summary>
    public sealed class MonS3APIDataWhatList : List<MonS3APIDataWhat>
    {
        public void AddAll()
        {
            Add(new MonS3APIDataWhat { Value = "*" });
        }
    }

    public sealed class MonS3APIDataWhere
    {
        internal string Column;
        internal MonS3APIValue Value;
    }

    public sealed class MonS3APIDataWhereList : List<MonS3APIDataWhere>
    {
        public void AddWhere(string column, MonS3APIDataWhereOperator op, MonS3APIValue value)
        {
            Add(new MonS3APIDataWhere { Column = column, Value = value });
        }
    }

    public sealed class MonS3APIDataValueList : Dictionary<string, MonS3APIValue>
    {
        public void AddValue(string column, MonS3APIValue value)
        {
            this[column] = value;
        }
    }

    public sealed class MonS3APIDataSortList
    {
    }
}
