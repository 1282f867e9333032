/*
 * Keeps configuration values as strings in a database table, one row per Application and
 * Configitem pair, optionally narrowed to one owner through the Zwplay column. GetString and
 * SetString build the filter and do the database work. The typed getters and setters only convert
 * to or from the string form. The filter and value lists are fields shared by all calls on an
 * instance, so each call clears them before filling them again.
 */
using System.Text;
using MonS3API;

internal sealed class TableSettingStore {

    /// <summary>
    /// Filled once in the constructor and reused by every select in GetString.
    /// </summary>
    MonS3APIDataWhatList whatList;
    /// <summary>
    /// Rebuilt from scratch at the start of each GetString and SetString call.
    /// </summary>
    MonS3APIDataWhereList whereList;
    MonS3APIDataValueList valueList;

    MonS3APIDataBase _KD_Base = null;
    string _KD_Tablename = null;
    /// <summary>
    /// When this is 0, no Zwplay condition is added to reads, updates or inserts.
    /// </summary>
    int _KD_OwnerId = 0;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="AQBase">Database</param>
    /// <param name="AQTablename">Tablename</param>
    /// <param name="AQOwnerId">Id, 0 = ohne Einschränkung</param>
    public TableSettingStore(MonS3APIDataBase AQBase, string AQTablename, int AQOwnerId) {

        _KD_Base = AQBase;
        _KD_Tablename = AQTablename;
        _KD_OwnerId = AQOwnerId;

        whatList = new MonS3APIDataWhatList();
        whatList.AddAll();

        whereList = new MonS3APIDataWhereList();
        valueList = new MonS3APIDataValueList();
    }

    #region Property’s

    public MonS3API.MonS3APIDataBase GetDatabase() {
        return _KD_Base;
    }

    public void SetDatabase(MonS3API.MonS3APIDataBase AQBase) {
        _KD_Base = AQBase;
    }

    public string GetTableName() {
        return _KD_Tablename;
    }

    public void SetTableName(string AQTablename) {
        _KD_Tablename = AQTablename;
    }

    public int GetOwnerId() {
        return _KD_OwnerId;
    }

    public void SetOwnerId(int AQOwnerId) {
        _KD_OwnerId = AQOwnerId;
    }

    #endregion

    /// <summary>
    /// Methode Settings aus Tabelle abrufen
    /// </summary>
    public string GetString(string AQApplication, string AQConfigitem, string AQDefaultValue) {

        string r = AQDefaultValue;

        whereList.Clear();
        whereList.AddWhere("Application", MonS3APIDataWhereOperator.Equal, MonS3APIValue.CreateString(AQApplication));
        whereList.AddWhere("Configitem", MonS3APIDataWhereOperator.Equal, MonS3APIValue.CreateString(AQConfigitem));

        // With owner 0, rows of every owner match the filter.
        if (GetOwnerId() != 0) {
            whereList.AddWhere("Zwplay", MonS3APIDataWhereOperator.Equal, MonS3APIValue.CreateInt(GetOwnerId()));
        }

        MonS3APIDataSelectResult result = GetDatabase().GetRows(GetTableName(), whatList, whereList, null, 0, -1);

        // If several rows match, for example with owner 0 and two owners storing the same item,
        // only the first returned row is read.
        if (result.Count > 0) {
            // Moves to the first row; the column can't be read before this call.
            result.Next();
            r = result.GetColByName("Configvalue").AsString;
        } else {
            r = AQDefaultValue;
        }

        return r;

    }

    /// <summary>
    /// FKT. Wert als Int aus Tabelle lesen
    /// </summary>
    public int GetInt(string AQApplication, string AQConfigitem, int AQDefaultValue) {

        int r = AQDefaultValue;

        try {
            // Passing an empty default lets a missing row and an empty stored value both fall back
            // to AQDefaultValue below.
            string configvalue = this.GetString(AQApplication, AQConfigitem, string.Empty);
            // A failed TryParse sets r to 0, so it has to be reset. For example, "12a" gives
            // false, then r is set back to the default.
            if (!string.IsNullOrEmpty(configvalue))
                if (!int.TryParse(configvalue, out r)) r = AQDefaultValue;
        } catch {
            // Also catches exceptions thrown by the database call inside GetString.
            r = AQDefaultValue;
        }

        return r;
    }

    /// <summary>
    /// FKT. Wert als Bool aus Tabelle lesen
    /// </summary>
    public bool GetBool(string AQApplication, string AQConfigitem, bool AQDefaultValue) {

        bool r = AQDefaultValue;

        try {
            string configvalue = this.GetString(AQApplication, AQConfigitem, string.Empty);
            // Any non-empty value other than "0" reads as true, so "1", "2" and even "false" all
            // give true.
            if (!string.IsNullOrEmpty(configvalue))
                r = configvalue != "0";
        } catch {
            r = AQDefaultValue;
        }

        return r;
    }

    /// <summary>
    /// FKT. Wert als decimal aus Tabelle lesen
    /// </summary>
    public decimal GetDecimal(string AQApplication, string AQConfigitem, decimal AQDefaultValue) {

        decimal r = AQDefaultValue;

        try {
            string configvalue = this.GetString(AQApplication, AQConfigitem, string.Empty);
            if (!string.IsNullOrEmpty(configvalue))
                if (!decimal.TryParse(configvalue, out r)) r = AQDefaultValue;
        } catch {
            r = AQDefaultValue;
        }

        return r;

    }

    /// <summary>
    /// FKT. Wert in Tabelle anlegen oder ändern
    /// </summary>
    public bool SetString(string AQApplication, string AQConfigitem, string AQConfigvalue) {

        bool r = false;

        // Any exception during the lookup or the write is swallowed and the method returns false.
        try {
            whereList.Clear();

            whereList.AddWhere("Application", MonS3APIDataWhereOperator.Equal, MonS3APIValue.CreateString(AQApplication));
            whereList.AddWhere("Configitem", MonS3APIDataWhereOperator.Equal, MonS3APIValue.CreateString(AQConfigitem));

            if (GetOwnerId() != 0) {
                whereList.AddWhere("Zwplay", MonS3APIDataWhereOperator.Equal, MonS3APIValue.CreateInt(GetOwnerId()));
            }

            // The existence check decides whether the existing row is updated or a new row is
            // inserted.
            bool exists = GetDatabase().GetRowExists(GetTableName(), whereList);

            if (exists) {
                valueList.Clear();
                valueList.AddValue("Configvalue", MonS3APIValue.CreateString(AQConfigvalue));
                // Success means at least one row was changed. With owner 0, every matching row of
                // every owner is updated.
                r = GetDatabase().UpdateRows(GetTableName(), valueList, whereList) > 0;
            } else {
                valueList.Clear();
                valueList.AddValue("Application", MonS3APIValue.CreateString(AQApplication));
                valueList.AddValue("Configitem", MonS3APIValue.CreateString(AQConfigitem));
                valueList.AddValue("Configvalue", MonS3APIValue.CreateString(AQConfigvalue));

                if (GetOwnerId() != 0) {
                    valueList.AddValue("Zwplay", MonS3APIValue.CreateInt(GetOwnerId()));
                }

                GetDatabase().AddRow(GetTableName(), valueList);
                    // The insert counts as success whenever AddRow does not throw.
                    r = true;
            }
        } catch {
        }

        return r;

    }

    /// <summary>
    /// FKT. Wert als Int in Tabelle anlegen oder ändern
    /// </summary>
    public bool SetInt(string AQApplication, string AQConfigitem, int AQConfigvalue) {
        // Stored in decimal digits, which GetInt parses back.
        return this.SetString(AQApplication, AQConfigitem, AQConfigvalue.ToString());
    }

    /// <summary>
    /// FKT. Wert als Bool in Tabelle anlegen oder ändern
    /// </summary>
    public bool SetBool(string AQApplication, string AQConfigitem, bool AQConfigvalue) {
        // Stored as "1" or "0", matching the "0" test in GetBool.
        return this.SetString(AQApplication, AQConfigitem, AQConfigvalue ? "1" : "0");
    }

    /// <summary>
    /// FKT. Wert als decimal in Tabelle anlegen oder ändern
    /// </summary>
    public bool SetDecimal(string AQApplication, string AQConfigitem, decimal AQConfigvalue) {
        // Formatted with the current culture, so the value reads back correctly only under the
        // same culture.
        return this.SetString(AQApplication, AQConfigitem, AQConfigvalue.ToString());
    }

}
