/*
 * Wraps MonS3API queries for the calling code. FindFirstRow runs a filtered, sorted, paged GetRows
 * and returns a result already positioned on its first row. ToDataTable builds a typed
 * System.Data.DataTable schema from the table's column metadata, then copies every row of that
 * result into it. The other helpers scan an agenda's year list, picking one year by extension or
 * number or keeping those that end on or after a date.
 */
using System;
using System.Windows.Forms;
using lcs3view;
using MonS3API;
using System.Data;
using System.Collections.Generic;

static class MonS3Extensions
{
    /// <summary>
    /// Null where and what are replaced by an empty filter and an AddAll selection, so callers may
    /// pass null for both. A result comes back only when GetRows reports rows and the first Next()
    /// succeeds; otherwise the method returns null. That Next() leaves the cursor on the first row,
    /// so callers read the current row before calling Next() again.
    /// </summary>
    public static  MonS3APIDataSelectResult FindFirstRow( MonS3API.MonS3APIDataBase database, string tableName,  MonS3API.MonS3APIDataWhereList where,  MonS3API.MonS3APIDataWhatList what
        ,  MonS3API.MonS3APIDataSortList sort,  int start,  int count)
    {
        
        if(where==null)
        where=new MonS3API.MonS3APIDataWhereList();
            
        if(what==null){
        what=new MonS3API.MonS3APIDataWhatList();
        what.AddAll();
        }
        
        MonS3API.MonS3APIDataSelectResult result=database.GetRows(tableName,what,where,sort,start,count);
        if(result.Count>0)
        if(result.Next())
        return result;
        else
        return null;
    return null;    
    }
    
    /// <summary>
    /// Builds the columns first and then fills the rows, so when no row matches it returns an empty
    /// table that still has the schema. With addGuidColumn, a leading GUID column gets an empty
    /// caption; the copy loop skips empty-caption columns and fills that one with a fresh Guid for
    /// each row.
    /// </summary>
    public static  System.Data.DataTable ToDataTable( MonS3API.MonS3APIDataBase database, string tableName,  MonS3API.MonS3APIDataWhereList where,  MonS3API.MonS3APIDataWhatList what
        ,  MonS3API.MonS3APIDataSortList sort,  int start,  int count, bool addGuidColumn)
    {
        System.Data.DataTable table=new System.Data.DataTable(tableName);
        
        if(where==null)
        where=new MonS3API.MonS3APIDataWhereList();
            
        if(what==null){
        what=new MonS3API.MonS3APIDataWhatList();
        what.AddAll();
        }

        if(addGuidColumn)
        table.Columns.Add("GUID",typeof(Guid)).Caption=string.Empty;
            
        MonS3API.MonS3APITableColumnList columns=database.GetTableColumns(tableName);
        
        string caption,columnName;
        MonS3API.MonS3APIDataSelectResult result=null;
        System.Data.DataRow row;
        
        List<string> names=new List<string>();
        
        // A selection of exactly one item whose value is "*" expands to every column
        // GetTableColumns returns. Any other selection keeps the listed names in their order.
        if(what.Count==1)
        if(what[0].Value=="*")
        {
        foreach(MonS3API.MonS3APITableColumn column in columns)
        names.Add(column.Name);
        }
        else
        {
        foreach( MonS3API.MonS3APIDataWhat item in what)
        names.Add(item.Value);
        }
        else
        {
        foreach( MonS3API.MonS3APIDataWhat item in what)
        names.Add(item.Value);        
        }
        foreach(string name in names)
        {
        
            MonS3API.MonS3APITableColumn tableColumn=columns.GetByName(name);
            columnName=tableColumn.Name;
            caption=tableColumn.Name;
            // The added column already owns the name GUID, so a source column called GUID in any
            // letter case becomes ORIGINALGUID while its caption stays GUID. Values are read by
            // caption, so they still come from the source column.
            if(addGuidColumn)
            {
                
                if(caption.ToUpper()=="GUID")
                {
                    columnName="ORIGINALGUID";
                    caption="GUID";
                }
                
            }
            
            // Blob and Short both become long columns, and any type not listed falls back to
            // string.
            switch(tableColumn.DataType)
            {
                case MonS3APIColumnDataType.Bool:
                    table.Columns.Add(columnName, typeof(bool)).Caption=caption;
                    break;
                    
                case MonS3APIColumnDataType.Date:
                case MonS3APIColumnDataType.DateTime:
                    table.Columns.Add(columnName, typeof(System.DateTime)).Caption=caption;
                    break;
                    
                case MonS3APIColumnDataType.Time:
                    table.Columns.Add(columnName, typeof(System.TimeSpan)).Caption=caption;
                    break;
                    
                case MonS3APIColumnDataType.Decimal:
                    table.Columns.Add(columnName, typeof(decimal)).Caption=caption;
                    break;
                    
                case MonS3APIColumnDataType.Guid:
                    table.Columns.Add(columnName, typeof(Guid)).Caption=caption;
                    break;
                    
                case MonS3APIColumnDataType.Blob:
                case MonS3APIColumnDataType.Short:    
                    table.Columns.Add(columnName, typeof(long)).Caption=caption;
                    break;
                    
                case MonS3APIColumnDataType.Int:
                    table.Columns.Add(columnName, typeof(int)).Caption=caption;
                    break;

                case MonS3APIColumnDataType.String:
                    table.Columns.Add(columnName, typeof(string)).Caption=caption;
                    break;    
                    
                default:
                    table.Columns.Add(columnName, typeof(string)).Caption=caption;
                    break;
                
            }
                
        }
            
        result=FindFirstRow(database,tableName,where,what,sort,start,count);
        
        // The do-while reads the row FindFirstRow already positioned on before calling Next(), so
        // the first row is not skipped. The loop ends when Next() returns false.
        if(result!=null)
        do
        {
            row=table.NewRow();
            
            if(addGuidColumn)
            row["GUID"]=Guid.NewGuid();
                
            foreach(System.Data.DataColumn dataColumn in table.Columns)
            {
            
                if(!string.IsNullOrEmpty(dataColumn.Caption))
                {
                    // The caption holds the source column name, so each value is looked up by
                    // caption and stored under the possibly renamed column name. This if chain
                    // must match the types the switch above creates. Guid columns are read as text
                    // and passed to the Guid constructor, so that text must be in a form the
                    // constructor accepts.
                    if(dataColumn.DataType==typeof(bool))
                    row[dataColumn.ColumnName]=result.GetColByName(dataColumn.Caption).AsBool;
                    else
                    if(dataColumn.DataType==typeof(System.DateTime))
                    row[dataColumn.ColumnName]=result.GetColByName(dataColumn.Caption).AsDateTime;
                    else
                    if(dataColumn.DataType==typeof(System.TimeSpan))
                    row[dataColumn.ColumnName]=result.GetColByName(dataColumn.Caption).AsTime;
                    else
                    if(dataColumn.DataType==typeof(decimal))
                    row[dataColumn.ColumnName]=result.GetColByName(dataColumn.Caption).AsDecimal;    
                    else
                    if(dataColumn.DataType==typeof(Guid))
                    row[dataColumn.ColumnName]=new Guid(result.GetColByName(dataColumn.Caption).AsString);
                    else
                    if(dataColumn.DataType==typeof(long))
                    row[dataColumn.ColumnName]=result.GetColByName(dataColumn.Caption).AsInt64;
                    else
                    if(dataColumn.DataType==typeof(int))
                    row[dataColumn.ColumnName]=result.GetColByName(dataColumn.Caption).AsInt;
                    else
                    row[dataColumn.ColumnName]=result.GetColByName(dataColumn.Caption).AsString;
                }
            
            }
            
            table.Rows.Add(row);
            
        }while(result.Next());
    return table;    
    }
    
    /// <summary>
    /// Both sides are lowered before comparing, so "ABC" matches "abc". The first matching year in
    /// GetYearList order is returned, or null when none matches.
    /// </summary>
    public static MonS3APIYear FindYearByExtension(MonS3API.MonS3APIDataAgenda agenda, string extension)
    {
        MonS3APIYear found=null;
        
        foreach(MonS3APIYear year in agenda.GetYearList())
        {
            if(year.Ext.ToLower()==extension.ToLower())
            {
            found=year;
            break;
            }
        }
    return found;    
    }
    
    /// <summary>
    /// Returns the first year whose Year equals number, or null when none does.
    /// </summary>
    public static MonS3APIYear FindYearByNumber(MonS3API.MonS3APIDataAgenda agenda, int number)
    {
        MonS3APIYear found=null;
        
        foreach(MonS3APIYear year in agenda.GetYearList())
        {
            if(year.Year==number)
            {
            found=year;
            break;
            }
        }
    return found;    
    }

    /// <summary>
    /// With onlyFromDate false, every year is returned. Otherwise a year is dropped only when its
    /// DateTo is strictly earlier than date, so a year ending exactly on date is kept. The list
    /// keeps GetYearList order.
    /// </summary>
    public static List<MonS3APIYear> FilterYears(MonS3API.MonS3APIDataAgenda agenda, bool onlyFromDate, DateTime date)
    {
        
        List<MonS3APIYear> years=new List<MonS3APIYear>();
        bool include;
        
        foreach(MonS3APIYear year in agenda.GetYearList())
        {
            include=true;
            if(onlyFromDate)
            {
                if(year.DateTo<date)
                include=false;
            }
            
            if(include)
            years.Add(year);
        }
        
    return years;
    }
}
