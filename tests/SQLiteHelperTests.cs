/*
 * Exercises the SQliteHelper wrapper against a temporary SQLite file. The constructor seeds table
 * t with two rows through one instance, closes it, and opens a second instance that the tests use.
 * Dispose closes that instance and deletes the file. Each test checks return values and table
 * contents, and also the modal texts the helper shows, which Dialogs.Close collects; an empty list
 * means no dialog appeared.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using SQLiteHelper;
using Xunit;

public class SQLiteHelperTests : IDisposable
{
    readonly string path = Path.GetTempFileName();
    readonly SQliteHelper db;

    public SQLiteHelperTests()
    {
        // Row 1 holds a ';'-separated list with a repeated "x". Row 2 holds a ','-separated list
        // whose items share the digit "1". The cell tests rely on both shapes.
        var seed = new SQliteHelper(path);
        seed.Table_Add("t", new[] { "id", "name", "tags" });
        seed.Table_Row_Add("t", new[] { "1", "b", "x;y;x" });
        seed.Table_Row_Add("t", new[] { "2", "a", "1,11" });
        seed.CloseConnection();
        db = new SQliteHelper(path); // fresh: no earlier row count hides what DDL returns
    }

    public void Dispose()
    {
        // The connection is closed before the file is deleted, so the file is no longer held open
        // when it goes.
        db.CloseConnection();
        File.Delete(path);
    }

    /// <summary>
    /// Returns the first value of column col among the rows of t whose id equals the given id.
    /// </summary>
    string Cell(string id, string col) => db.Query_Row_Column_Value("t", "id", id, col)[0];

    [Fact]
    public void Tables()
    {
        // Passing true copies the rows as well, and false copies only the structure, which gives
        // the counts 2 and 0 checked below.
        Assert.True(db.Table_Copy("c", "t", true));
        Assert.True(db.Table_Copy("e", "t", false));
        Assert.Equal(2, db.Query_Table_Data_Num("c"));
        Assert.Equal(0, db.Query_Table_Data_Num("e"));
        Assert.True(db.Table_Update_Name("e", "f"));
        Assert.True(db.Table_Delect("c"));
        Assert.Equal(new List<string> { "f", "t" }, db.Query_Table_Name());
        Assert.True(db.Exist_Whether_Not("f"));
        Assert.False(db.Exist_Whether_Not("e"));
    }

    [Fact]
    public void Table_Add_Refuses_An_Existing_Name()
    {
        // Adding a table under an existing name returns false with no dialog, and t keeps its
        // three columns.
        Assert.Empty(Dialogs.Close(() => Assert.False(db.Table_Add("t", new[] { "z" }))));
        Assert.Equal(3, db.Query_Table_Columns("t").Count);
    }

    [Fact]
    public void Columns_Delete_Keeps_Rows_And_Other_Columns()
    {
        Assert.True(db.Table_Column_Add("t", "note"));
        // Adding a duplicate column and dropping a column that does not exist both return false.
        Assert.False(db.Table_Column_Add("t", "note"));
        Assert.False(db.Table_Delete_Columns("t", "nope"));
        // An open reader makes the drop fail part way: shown, rolled back, and the delete works once it is closed.
        var reader = db.GetCommand("select * from t").ExecuteReader();
        reader.Read();
        Assert.Single(Dialogs.Close(() => Assert.False(db.Table_Delete_Columns("t", "name"))));
        reader.Close();
        Assert.True(db.Table_Delete_Columns("t", "name"));
        Assert.Equal(new List<string> { "id", "tags", "note" }, db.Query_Table_Columns("t"));
        Assert.Equal(2, db.Query_Column_Index("t", "note"));
        Assert.True(db.Exist_Whether_Not("t", "tags"));
        // The added column reads "" in rows that existed before it.
        Assert.Equal(new List<string[]> { new[] { "1", "x;y;x", "" }, new[] { "2", "1,11", "" } }, db.Query_Table_Data("t"));
    }

    [Fact]
    public void Rows()
    {
        Assert.True(db.Table_Update_Row("t", new[] { "name", "id" }, new[] { "B", "1" }, 1));
        Assert.Equal("B", db.Query_Table_Row("t", "id", "1").Tables[0].Rows[0]["name"]);
        Assert.True(db.Table_Delete_Row("t", "id", "2"));
        Assert.False(db.Table_Delete_Row("t", "id", "2"));
        Assert.Equal(1, db.Query_Table_Data_Num("t"));
        Assert.Equal(new[] { "1", "B", "x;y;x" }, Assert.Single(db.Query_Table_Data("t")));
    }

    [Fact]
    public void Update_Row_Splits_Set_And_Where_By_Condition_Number()
    {
        Assert.Empty(Dialogs.Close(() =>
        {
            // With condition number 1, only the last name is the where part: set name=n and tags=m
            // where id=2.
            Assert.True(db.Table_Update_Row("t", new[] { "name", "tags", "id" }, new[] { "n", "m", "2" }, 1));
            // With 2, the last two names form the where part, id=1 and name=n. No row matches, so
            // the call returns false.
            Assert.False(db.Table_Update_Row("t", new[] { "tags", "id", "name" }, new[] { "z", "1", "n" }, 2));
            // Row 1's name is "b", so this update matches and sets tags to "z".
            Assert.True(db.Table_Update_Row("t", new[] { "tags", "id", "name" }, new[] { "z", "1", "b" }, 2));
        }));
        Assert.Equal(new List<string[]> { new[] { "1", "b", "z" }, new[] { "2", "n", "m" } }, db.Query_Table_Data("t"));
    }

    [Fact]
    public void Cells()
    {
        Assert.Equal(new List<string> { "b", "a" }, db.Query_Table_Column_Data("t", "name", true));
        Assert.Equal(new[] { "a" }, db.Query_Row_Column_Value("t", "id", "2", "name"));
        // With false, the value is appended, so "a" becomes "ac". With true it replaces the cell,
        // so "b" becomes "d".
        Assert.True(db.Table_Add_Cell_Value("t", "id", "2", "name", "c", false));
        Assert.True(db.Table_Add_Cell_Value("t", "id", "1", "name", "d", true));
        Assert.Equal(new List<string> { "d", "ac" }, db.Query_Table_Column_Data("t", "name", true));
        // With ';' as separator, every item equal to "x" is removed: "x;y;x" becomes "y".
        Assert.True(db.Table_Delect_Cell_Value("t", "id", "1", "tags", "x", ';'));
        Assert.Equal("y", Cell("1", "tags"));
        // With ',' only the whole item "1" changes, so "1,11" becomes "2,11" and "11" is left
        // alone.
        Assert.True(db.Table_Update_Cell_Value("t", "id", "2", "tags", "1", "2", ','));
        Assert.Equal("2,11", Cell("2", "tags"));
    }

    [Fact]
    public void Cells_Without_Separator_Change_Substrings()
    {
        // With no separator, every substring changes: "1,11" becomes "2,22", and removing "2" then
        // leaves ",".
        Assert.True(db.Table_Update_Cell_Value("t", "id", "2", "tags", "1", "2"));
        Assert.Equal("2,22", Cell("2", "tags"));
        Assert.True(db.Table_Delect_Cell_Value("t", "id", "2", "tags", "2"));
        Assert.Equal(",", Cell("2", "tags"));
    }

    [Fact]
    public void Column_Data_Without_Repeats_Keeps_First_Occurrences_In_Order()
    {
        // The third row repeats "b", so with false the repeat is dropped and first-seen order
        // stays b, a.
        db.Table_Row_Add("t", new[] { "3", "b", "" });
        Assert.Equal(new List<string> { "b", "a" }, db.Query_Table_Column_Data("t", "name", false));
    }

    [Fact]
    public void Raw_Access_And_Close()
    {
        // The command runs directly and deletes exactly the one row whose id is '1'.
        Assert.Equal(1, db.GetCommand("delete from t where id = '1'").ExecuteNonQuery());
        var ds = new DataSet();
        db.GetAdapter("select name from t").Fill(ds);
        Assert.Equal("a", Assert.Single(ds.Tables[0].Select())[0]);
        db.CloseConnection();
        // Once the connection is closed, GetCommand returns null and shows one dialog whose text
        // names the method.
        Assert.Contains("GetCommand", Assert.Single(Dialogs.Close(() => Assert.Null(db.GetCommand("select 1")))));
    }
}
