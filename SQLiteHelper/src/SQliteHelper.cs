/*
 * Wraps one SQLite database file, opened at construction, with table-level operations: creating,
 * copying, renaming and dropping tables, adding and removing columns, inserting, updating and
 * deleting rows, and reading columns, rows and single cells back as strings. Every statement is
 * built by GetCommand or GetAdapter on the shared connection. Table and column names pass through
 * Quote_Name, and cell values are bound as parameters, with a null value bound as an empty string.
 * Most methods first call Exist_Whether_Not, which rereads the table or column list from the
 * database each time, so one public call can run several queries. Errors are mostly caught, shown
 * by Error_MB in a message box and turned into false or a default result; methods without a try
 * let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;

namespace SQLiteHelper
{
    public class SQliteHelper
    {
        /// <summary>
        /// The single connection that every command runs on. If the constructor fails it stays null
        /// or unopened, and CloseConnection sets it to null; no method opens it again.
        /// </summary>
        SQLiteConnection dbConnection;
        /// <summary>
        /// Holds only the most recent command, because each GetCommand or GetAdapter call replaces
        /// it; CloseConnection cancels that one alone.
        /// </summary>
        SQLiteCommand dbCommand;
        SQLiteDataReader dataReader;
        SQLiteDataAdapter dataadapter;

        /// <summary>
        /// The path is appended as it stands after "data source = ". When creating or opening the
        /// connection throws, the message is shown and the constructor still completes, leaving
        /// dbConnection null or closed, so later calls fail.
        /// </summary>
        public SQliteHelper(string path)
        {
            try
            {
                //初始化数据库连接  
                dbConnection = new SQLiteConnection("data source = " + path); 
                //打开连接  
                this.dbConnection.Open();  
            }
            catch (Exception ex)
            { Error_MB("SQliteHelper", ex.ToString()); }
        }

        /// <summary>
        /// Cancels the latest command, closes the reader and closes the connection, in that order,
        /// and nulls each field, so a second call does nothing. Afterwards GetCommand has no
        /// connection to build on, so the instance cannot run further statements.
        /// </summary>
        public void CloseConnection()//关闭所有打开的连接。
        {
            if (dbCommand != null)
            {
                dbCommand.Cancel();
            }
            dbCommand = null;
            if (dataReader != null)
            {
                dataReader.Close();
            }
            dataReader = null;
            if (dbConnection != null)
            {
                dbConnection.Close();
            }
            dbConnection = null;
        }

        /// <summary>
        /// The adapter wraps the new command as its SelectCommand, which is how callers bind
        /// parameters through adap.SelectCommand.Parameters before calling Fill. If building fails,
        /// the message is shown and the dataadapter field is returned as it stood before.
        /// </summary>
        public SQLiteDataAdapter GetAdapter(string queryString)
        {
            try
            {
                dbCommand = dbConnection.CreateCommand();
                dbCommand.CommandText = queryString;
                dataadapter = new SQLiteDataAdapter(dbCommand);
            }
            catch (Exception e)
            {
                Error_MB("GetAdapter", e.ToString());
            }
            return dataadapter;
        }

        /// <summary>
        /// Creates the command and sets its text without running it; callers add any parameters and
        /// execute it. On failure the dbCommand field is returned as it stood before, which after
        /// CloseConnection is null.
        /// </summary>
        public SQLiteCommand GetCommand(string queryString)//执行SQL语句，返回一个SQLiteCommand 。
        {
            try
            {
                dbCommand = dbConnection.CreateCommand();
                dbCommand.CommandText = queryString;
            }
            catch (Exception e)
            {
                Error_MB("GetCommand", e.ToString());
            }
            return dbCommand;
        }

        public bool Table_Add(string Table_Name, string[] Columns_Name)//初始化表数据,参数1：表名。参数2：字段名字符串数组
        {
            bool flag = false;
            try
            {
                // The check compares names exactly and case-sensitively against Query_Table_Name,
                // so an existing table returns false without a message. A name differing only in
                // case gets past it, and the create then fails in SQLite, which is caught and
                // returns false.
                if (Exist_Whether_Not(Table_Name))//如果表名重复没有添加数据返回FlSE
                    return false;

                List<string> ColumnType = new List<string>();
                // Every column is declared as text, one entry per name, so the type list always
                // has the same length as Columns_Name.
                for (int i = 0; i < Columns_Name.Length; i++)//统一数据类型为text
                    ColumnType.Add("text ");

                // Since the two lengths match, the first branch sets the count to
                // Columns_Name.Length.
                int FinalColumnsnummber = 0;//确定新表的最终数据字段个数
                if (Columns_Name.Length == ColumnType.Count)
                    FinalColumnsnummber = Columns_Name.Length;
                else if (Columns_Name.Length > ColumnType.Count)
                    FinalColumnsnummber = ColumnType.Count;
                else
                    FinalColumnsnummber = Columns_Name.Length;

                #region 根据数据类型拼接sql语句
                string CreateTableSql = "create table " + Quote_Name(Table_Name) + " (";
                // Example: table t with names id and name gives create table "t" ("id" text
                // ,"name" text ); a single name closes the bracket in the i == 0 branch. An empty
                // array leaves the bracket unclosed, so execution fails and false is returned.
                for (int i = 0; i < FinalColumnsnummber; i++)//拼接sql语句
                {
                    if (i == 0)//第一列不加逗号
                    {
                        if (FinalColumnsnummber == 1)
                            CreateTableSql = CreateTableSql + Quote_Name(Columns_Name[i]) + " " + ColumnType[i] + ")";
                        else
                            CreateTableSql = CreateTableSql + Quote_Name(Columns_Name[i]) + " " + ColumnType[i];
                    }
                    else if (i == FinalColumnsnummber - 1)//最后一列添加括号
                        CreateTableSql = CreateTableSql + "," + Quote_Name(Columns_Name[i]) + " " + ColumnType[i] + ")";
                    else
                        CreateTableSql = CreateTableSql + "," + Quote_Name(Columns_Name[i]) + " " + ColumnType[i];
                }
                #endregion
                SQLiteCommand CreateTable = GetCommand(CreateTableSql);//建立表的语句
                CreateTable.ExecuteNonQuery();//执行SQL语句
                flag = true;
            }
            catch (Exception ex)
            { Error_MB("Table_Add", ex.ToString()); }

            return flag;
        }

        public bool Table_Copy(string new_table_name, string old_table_name,bool copy_data)//新表名，旧表名，复制数据为true不复制为false
        {
            bool flag = false;
            try
            {
                // Only the new name is checked; a missing old table makes the statement fail,
                // which is reported and returns false.
                if (Exist_Whether_Not(new_table_name))//如果表名重复无法复制返回FlSE
                    return false;
                string sql = "";
                // Both forms use create table ... as select, so the new table takes its column
                // names from the old one. The where 1=2 filter matches no row, so only the columns
                // are copied.
                if (copy_data)
                {
                    //create table student_copy as select * from student;//复制表及数据
                    sql = "create table " + Quote_Name(new_table_name) + " as select * from " + Quote_Name(old_table_name);
                }
                else
                {
                    //create table student_copy as select * from student where 1=2;//复制表结构但不克重数据
                    sql = "create table " + Quote_Name(new_table_name) + " as select * from " + Quote_Name(old_table_name) + " where 1=2";
                }
                SQLiteCommand cmd = GetCommand(sql);
                cmd.ExecuteNonQuery(); flag = true;
            }
            catch (Exception ex)
            { Error_MB("Table_Add_From_Old",ex.ToString()); }
            return flag;
        }

        public bool Table_Delect(string tablename)//删除数据表
        {
            bool flag = false;
            try
            {
                // A table that does not exist is skipped without a message, and false is returned.
                if (Exist_Whether_Not(tablename))
                {
                    string sql = "Drop table " + Quote_Name(tablename);//放回查询语句
                    SQLiteCommand cmd = GetCommand(sql);
                    cmd.ExecuteNonQuery();
                    flag = true;
                }
            }
            catch (Exception ex)
            { Error_MB("Table_Delect", ex.ToString()); }

            return flag;
        }

        public bool Table_Delete_Row(string tablename, string keyname, string keyvalue)//根据key查找一行删除一行
        {
            bool flag = false;
            try
            {
                if(!Exist_Whether_Not(tablename))//如果确定没有
                {return false;}
                string sql = "delete from " + Quote_Name(tablename) + " where "+Quote_Name(keyname)+"=@keyvalue";//放回查询语句
                SQLiteCommand cmd = GetCommand(sql);
                // A null key is bound as an empty string, so it matches empty text rather than
                // NULL cells. Every matching row is deleted, and the result is true only when at
                // least one row was removed.
                cmd.Parameters.AddWithValue("@keyvalue", keyvalue ?? "");
                if (cmd.ExecuteNonQuery() > 0)
                { flag = true; }
            }
            catch (Exception ex)
            { Error_MB("Table_Delete_Row", ex.ToString()); }

            return flag;
        }

        public bool Table_Update_Row(string tablename, string[] columns, string[] values, int condition_number)//更新数据，表名，列名（须与数据表中的列名一致，不区分大小写），值，修改的行数，
        {//condition_number,值为1说明只按照一个条件查找修改，大于1说明按照两个以上条件查找修改。注意按照from子查询来看，列名和值的个数至少为condition_number+1个。
            bool flag = false;
            try
            {
                // Each requested name must appear exactly once in the table's column list,
                // compared case-sensitively with ==. A missing table yields an empty list, so any
                // non-empty columns array returns false here.
                List<string> listcolname = Query_Table_Columns(tablename);
                for (int i = 0; i < columns.Length; i++)
                {
                    int matchnum = 0;
                    for (int j = 0; j < listcolname.Count; j++)
                    {
                        if (listcolname[j] == columns[i])//遍历，如果匹配
                        { matchnum++;}
                    }
                    if (matchnum != 1)//表短数组中的列在表中不匹配或者多个匹配
                    { return false; }
                }
                if (!Exist_Whether_Not(tablename))//如果确定没有
                { return false; }

                //开始拼接sql语句，有3种情况，1、只按照一个条件查找更改。2、按照2个以上条件查找更改，3等于0
                int MinArrayLength = 0;//中英分别对应数组长度值，中文cSharp1大于数据2
                // The shorter of the two arrays decides how many pairs are used; extra columns or
                // values are ignored.
                if (columns.Length == values.Length)
                    MinArrayLength = columns.Length;
                else if (columns.Length > values.Length)
                    MinArrayLength = values.Length;
                else
                    MinArrayLength = columns.Length;

                #region 根据类型拼接sql语句
                // The first MinArrayLength - condition_number pairs become set assignments and the
                // rest become where conditions joined by and. With columns a, b, c and
                // condition_number 1: set "a" = @p0,"b" = @p1 where "c" = @p2; with
                // condition_number 2: set "a" = @p0 where "b" = @p1 and "c" = @p2. The layout
                // assumes at least one set column and at least one condition.
                string sql = "update "+Quote_Name(tablename)+" set ";
                for (int i = 0; i < MinArrayLength; i++)
                {
                    if (i == 0)
                    {
                        if (MinArrayLength - condition_number == 1)
                            sql = sql + " " + Quote_Name(columns[i]) + " = @p" + i + " where ";//只有一个条件
                        else
                            sql = sql + " " + Quote_Name(columns[i]) + " = @p" + i;
                    }
                    else if (i <= MinArrayLength - condition_number - 2)//当循环值大于0并且小于条件值就不加条件
                        sql = sql + "," + Quote_Name(columns[i]) + " = @p" + i;
                    else if (i == MinArrayLength - condition_number - 1)
                        sql = sql + "," + Quote_Name(columns[i]) + " = @p" + i + " where ";//有多个条件开头
                    else
                    {
                        if (condition_number == 1)//当只有一个条件，最后一个值不加and
                            sql = sql + " " + Quote_Name(columns[i]) + " = @p" + i + ";";
                        else
                        {
                            if (i == MinArrayLength - 1)//多个条件结尾
                                sql = sql + " " + Quote_Name(columns[i]) + " = @p" + i + ";";
                            else sql = sql + " " + Quote_Name(columns[i]) + " = @p" + i + " and ";
                        }
                    }
                }
                #endregion
                SQLiteCommand cmd = GetCommand(sql);
                // Parameter @pi carries values[i] for both set and where positions, with null
                // bound as an empty string; true means at least one row changed.
                for (int i = 0; i < MinArrayLength; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i] ?? "");
                if (cmd.ExecuteNonQuery() > 0)
                { flag = true; }
            }
            catch (Exception ex)
            { Error_MB("Table_Update_Row", ex.ToString()); }
            return flag;
        }

        public bool Table_Row_Add(string tablename, string[] values)//在表中添加一行数据,参数1：表名，参数2：按数据库中的列排序的数据
        {
            bool flag = false;
            //insert into 表名 values ('haha', '嘿嘿');
            try
            {
                // Values are bound by position, so they must follow the table's column order and
                // match its column count, otherwise SQLite rejects the insert and false is
                // returned. Three values give values (@p0,@p1,@p2); an empty array leaves the
                // bracket unclosed and fails.
                string sql = "insert into " + Quote_Name(tablename) + " values (";

                for (int i = 0; i < values.Length; i++)
                {
                    if (i == values.Length - 1)
                        sql = sql + "@p" + i + ")";
                    else
                        sql = sql + "@p" + i + ",";
                }

                SQLiteCommand cmd = GetCommand(sql);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i] ?? "");
                if (cmd.ExecuteNonQuery() > 0)//如果成功
                { flag = true; }
            }
            catch (Exception ex)
            { Error_MB("Table_Row_Add", ex.ToString()); }

            return flag;
        }

        public List<string> Query_Table_Columns(string tablename)//查询字段名并返回list
        {
            List<string> DisplayMemberList = new List<string>();
            try
            {
                // A missing table returns an empty list without a message.
                if (!Exist_Whether_Not(tablename))//如果确定没有
                { return DisplayMemberList; }

                string DisplayMemberListsql = "PRAGMA table_info(" + Quote_Name(tablename) + ")";
                SQLiteCommand cmd = GetCommand(DisplayMemberListsql);
                using (SQLiteDataReader contain_sqlreader = cmd.ExecuteReader())
                {
                    while (contain_sqlreader.Read())//对数据表每一行遍历添加名字到列表
                    {
                        DisplayMemberList.Add(contain_sqlreader["Name"].ToString());
                    }

                }//using
            }
            catch (Exception ex)
            { Error_MB("Select_Table_Column_Name", ex.ToString()); }

            return DisplayMemberList;
        }

        public int Query_Column_Index(string tablename, string colname)//查询字段索引从0开始
        {
            int num = 0;
            try
            {
                bool exist = true;
                // Returns -1 when either the table or the column is missing; the column check
                // ignores case.
                if (!Exist_Whether_Not(tablename))//如果确定没有
                { exist = false; }
                if (!Exist_Whether_Not(tablename, colname))//如果确定没有
                { exist = false; }
                if (exist == false)
                { return -1; }

                List<string> mylist = Query_Table_Columns(tablename);
                // The first case-insensitive match gives the zero-based position in declaration
                // order, e.g. columns id, name, age with colname NAME give 1.
                for (int i = 0; i < mylist.Count; i++)
                {
                    if (string.Equals(mylist[i], colname, StringComparison.OrdinalIgnoreCase))
                    { num = i; break; }
                }
            }
            catch (Exception ex)
            { Error_MB("Select_Column_Name_Index", ex.ToString()); }
            return num;
        }

        public List<string[]> Query_Table_Data(string tablename)//返回一行表中数据List<string[]>（键通过 名字 访问值）;其中string中的顺序与字段名顺序一致
        {
            List<string[]> dataValue = new List<string[]>();
            // A missing table returns an empty list before the try, without a message.
            if (!Exist_Whether_Not(tablename))//如果确定没有
            { return dataValue; }

            try
            {
                List<string> tablecolumns = Query_Table_Columns(tablename);
                string sql = "select * from " + Quote_Name(tablename);
                SQLiteDataAdapter adap = GetAdapter(sql);
                DataSet myds = new DataSet();
                adap.Fill(myds);

                //以下检查数据表里面有多少行数据用于控制添加次数
                int rownum = 0;
                // A single select fills one table, so the sum equals the row count of Tables[0],
                // which is what the loop indexes.
                foreach (DataTable dt in myds.Tables)
                { rownum += dt.Rows.Count; }

                for (int i = 0; i < rownum; i++)//对数据表每一行遍历添加名字到列表
                {
                    string[] data = new string[tablecolumns.Count];
                    for (int j = 0; j < tablecolumns.Count; j++)
                    {
                        // Cells are read by column name and converted with ToString, so a NULL
                        // cell becomes an empty string; each array follows the column order of
                        // Query_Table_Columns.
                        data[j] = myds.Tables[0].Rows[i][tablecolumns[j]].ToString();
                    }
                    dataValue.Add(data);
                }
            }
            catch (Exception ex)
            { Error_MB("Table_Data_Array", ex.ToString()); }
            return dataValue;
        }

        public bool Table_Update_Name(string old_table_name, string new_table_name)//数据表重命名
        {
            bool flag = false;
            try
            {
                // Only the new name is checked for a clash; a missing old table makes the alter
                // fail, which is reported and returns false.
                if (Exist_Whether_Not(new_table_name))//如果表名重复
                    return false;
                string ModifysqlstrD = "alter table " + Quote_Name(old_table_name) + " rename to " + Quote_Name(new_table_name);//放回查询语句
                SQLiteCommand cmd = GetCommand(ModifysqlstrD);
                cmd.ExecuteNonQuery(); flag = true;
            }
            catch (Exception ex)
            { Error_MB("Table_Update_Name", ex.ToString()); }
            return flag;
        }

        public bool Table_Column_Add(string tablename, string columnname)//数据表添加字段(列)
        {
            bool flag = false;
            try
            {
                // A missing table gives an empty column list, so this check passes and the alter
                // then fails and returns false. Existing rows get NULL in the new text column.
                if (Exist_Whether_Not(tablename, columnname))//如果有相同字段名
                    return false;
                string sql = "alter table " + Quote_Name(tablename) + " add column " + Quote_Name(columnname) + " text";//放回查询语句
                SQLiteCommand cmd = GetCommand(sql);
                cmd.ExecuteNonQuery(); flag = true;
            }
            catch (Exception ex)
            { Error_MB("Table_Column_Add", ex.ToString()); }
            return flag;
        }

        public List<string> Query_Table_Name()//查询所有的表名
        {
            List<string> TableNameList = new List<string>();
            // Lists only tables in the main schema recorded in sqlite_master, sorted by name.
            // There is no try, so a failure here reaches the caller, including through every
            // Exist_Whether_Not call that uses it.
            string sql = "select name from sqlite_master where type='table' order by name";
            SQLiteCommand cmd = GetCommand(sql);
            using (SQLiteDataReader contain_sqlreader = cmd.ExecuteReader())
            {
                while (contain_sqlreader.Read())//对数据表每一行遍历添加名字到列表
                {
                    TableNameList.Add(contain_sqlreader["Name"].ToString());
                }

            }//using

            return TableNameList;
        }

        public bool Exist_Whether_Not(string tablename)//查询数据表是否存在false没有重复，true有重复
        {
            bool flag = false;
            List<string> TableNameList = Query_Table_Name();
            for (int i = 0; i < TableNameList.Count; i++)//查询是否有相同命名
            {
                // Exact, case-sensitive comparison; the loop keeps scanning after a match, which
                // does not change the result.
                if (tablename == TableNameList[i])
                { flag = true; }
            }
            return flag;
        }

        public bool Exist_Whether_Not(string tablename, string column)//查询数据表中有没有这个字段false没有重复，true有重复
        {
            bool flag = false;
            // A missing table gives an empty list, so the result is false.
            List<string> listcolname = Query_Table_Columns(tablename);//返回数据表字段名list;
            for (int i = 0; i < listcolname.Count; i++)//查询是否有相同命名
            {
                if (string.Equals(column, listcolname[i], StringComparison.OrdinalIgnoreCase))//字段名不区分大小写，与SQLite一致
                { flag = true; }
            }
            return flag;
        }

        public bool Exist_Whether_Not(string tablename, string columnname, string columnvalue)//查询表是否有1行数据false没有重复，true有重复
        {
            bool flag = false;
            try
            {
                // True when at least one row has the column equal to columnvalue; a null value is
                // bound as an empty string. A missing table or column makes Fill throw, which is
                // reported and returns false.
                string sql = "select * from " + Quote_Name(tablename) + " where " + Quote_Name(columnname) + "=@columnvalue;";
                SQLiteDataAdapter  adap = GetAdapter(sql);
                adap.SelectCommand.Parameters.AddWithValue("@columnvalue", columnvalue ?? "");
                DataSet myds = new DataSet();
                adap.Fill(myds);

                int rownum = 0;
                foreach (DataTable dt in myds.Tables)
                { rownum += dt.Rows.Count; }
                if (rownum > 0)//如果匹配无重复
                { flag = true; }
            }
            catch (Exception ex)
            { Error_MB("Repeat_Add_Row", ex.ToString()); }
            return flag;
        }

        public List<string> Query_Table_Column_Data(string tablename, string column,bool repeat)//查询指定字段名下的所有数据并返回list，如果repeat为false则去掉重复
        {
            List<string> Valuelist = new List<string>();

            string sql = "select * from " + Quote_Name(tablename);
            SQLiteDataAdapter adap = GetAdapter(sql);
            DataSet myds = new DataSet();
            adap.Fill(myds);

            // With repeat true, every row's value is returned in table order, duplicates included.
            // There is no try, so a missing table or column throws to the caller.
            if (repeat == true)
            {
                for (int i = 0; i < myds.Tables[0].Rows.Count; i++)//对数据表每一行遍历添加名字到列表
                {
                    Valuelist.Add(myds.Tables[0].Rows[i][column].ToString());
                }
            }
            else
            {
                // Keeps only the first occurrence of each value by exact string comparison against
                // everything collected so far, so the order of first appearance is kept. NULL
                // cells turn into empty strings and merge with real empty strings.
                for (int i = 0; i < myds.Tables[0].Rows.Count; i++)//对数据表每一行遍历添加名字到列表
                {
                    bool repeated = false;
                    for (int j = 0; j < Valuelist.Count; j++)
                    {
                        if (Valuelist[j] == myds.Tables[0].Rows[i][column].ToString())
                        { repeated = true; break; }
                    }
                    if (!repeated)
                        Valuelist.Add(myds.Tables[0].Rows[i][column].ToString());
                }
            }
            return Valuelist;
        }

        public string[] Query_Row_Column_Value(string tablename, string conditions_column, string conditions_value, string target_column)//通过一个条件查找一个指定单元格的值
        {
            #region 查询
            string sql = "select * from " + Quote_Name(tablename) + " where " + Quote_Name(conditions_column) + " = @conditions_value";
            SQLiteDataAdapter adap = GetAdapter(sql);
            adap.SelectCommand.Parameters.AddWithValue("@conditions_value", conditions_value ?? "");
            DataSet myds = new DataSet();
            adap.Fill(myds);
            #endregion
            // The target column's index comes from Query_Column_Index and is used by position,
            // which works because select * returns columns in declaration order. A missing target
            // gives -1, and with any matching row the lookup throws to the caller, since this
            // method has no try; no matching row gives an empty array.
            int num = Query_Column_Index(tablename, target_column);
            string[] value = new string[myds.Tables[0].Rows.Count];
            for (int i = 0; i < myds.Tables[0].Rows.Count; i++) //遍历数据
            {
                value[i] = myds.Tables[0].Rows[i][num].ToString();
            }
            return value;
        }

        public bool Table_Add_Cell_Value(string tablename, string keyname, string keyvalue, string colname, string value, bool deleteold)//修改单元格值并且把新值拼接到尾部,deleteold为true会先清除原数据
        {
            try
            {
                if (!deleteold)//添加到之前字符
                {
                    string[] strold = Query_Row_Column_Value(tablename, keyname, keyvalue, colname);
                    // Only the first matching row's old value is prefixed to the new one, but the
                    // update below writes the result to every row that matches keyvalue. If no row
                    // matches, strold is empty and indexing throws, which shows the error and
                    // returns false.
                    value = strold[0] + value;
                }

                //update表名set字段名 = '值' where 字段名 = '值'
                string ModifysqlstrD = "update " + Quote_Name(tablename) + " set "
                    + Quote_Name(colname) + " = @value" + " where "
                    + Quote_Name(keyname) + " = @keyvalue";
                SQLiteCommand cmd = GetCommand(ModifysqlstrD);
                cmd.Parameters.AddWithValue("@value", value ?? "");
                cmd.Parameters.AddWithValue("@keyvalue", keyvalue ?? "");
                // Returns true when at least one row matched keyvalue and was updated; with
                // deleteold true the new value simply replaces the cell.
                if (cmd.ExecuteNonQuery() > 0)
                { return true; }

                return false;
            }
            catch (Exception ex)
            {
                Error_MB("Table_Add_Cell_Value", ex.ToString());
                return false;
            }
        }

        public bool Table_Delect_Cell_Value(string tablename, string keyname, string keyvalue, string colname, string value, params char[] separator)//根据某一列查询并把一行中一个单元格内满足值的数据删除
        {
            try
            {
                // The old text comes from the first matching row, and the result is written to
                // every row matching keyvalue. No match leaves an empty array, so strold[0] throws
                // and false is returned.
                string[] strold = Query_Row_Column_Value(tablename, keyname, keyvalue, colname);
                string strnew = "";
                if (separator.Length == 0)//没有分割标记直接替换
                {
                    // Without a separator every occurrence of value is removed as a substring,
                    // e.g. removing bc from abc,bc gives a,. An empty or null value makes Replace
                    // throw, which is caught and returns false.
                    strnew = strold[0].Replace(value, "");
                }
                else if (separator.Length == 1)//有分割标记
                {
                    // With one separator only whole items equal to value are dropped and the rest
                    // rejoined: removing a from a,b,a gives b after the trailing comma is trimmed.
                    string[] strnewold = strold[0].Split(separator);
                    for (int i = 0; i < strnewold.Length; i++)
                    {
                        if (strnewold[i] != value)
                            strnew = strnew + strnewold[i] + separator[0];
                    }
                    // Trim removes separators at both ends, including ones left by empty items at
                    // the start or end of the original text.
                    strnew = strnew.Trim(separator[0]);
                }
                else { throw new Exception("参数separator数组长度只能为1"); }

                string ModifysqlstrD = "update " + Quote_Name(tablename) + " set "
                    + Quote_Name(colname) + " = @value" + " where "
                    + Quote_Name(keyname) + " = @keyvalue";
                SQLiteCommand cmd = GetCommand(ModifysqlstrD);
                cmd.Parameters.AddWithValue("@value", strnew ?? "");
                cmd.Parameters.AddWithValue("@keyvalue", keyvalue ?? "");
                if (cmd.ExecuteNonQuery() > 0)
                { return true; }

                return false;
            }
            catch (Exception ex)
            {
                Error_MB("Table_Delect_Cell_Value", ex.ToString());
                return false;
            }
        }

        public bool Table_Update_Cell_Value(string tablename, string keyname, string keyvalue, string colname, string oldvalue,string newvalue, params char[] separator)
        {
            try
            {
                string[] strold = Query_Row_Column_Value(tablename, keyname, keyvalue, colname);
                string strnew = "";
                if (separator.Length == 0)//没有分割标记
                {
                    // Every occurrence of oldvalue is replaced as a substring, so matches inside
                    // longer items change too.
                    strnew = strold[0].Replace(oldvalue, newvalue);
                }
                else if (separator.Length == 1)//有分割标记
                {
                    // With a separator only whole items equal to oldvalue are swapped: replacing x
                    // with z in x;y;x gives z;y;z after the trim.
                    string[] strnewold = strold[0].Split(separator);
                    for (int i = 0; i < strnewold.Length; i++)
                    {
                        if (strnewold[i] != oldvalue)
                            strnew = strnew + strnewold[i] + separator[0];
                        else
                            strnew = strnew + newvalue + separator[0];
                    }
                    strnew = strnew.Trim(separator[0]);
                }
                else { throw new Exception("参数separator数组长度只能为1"); }

                string ModifysqlstrD = "update " + Quote_Name(tablename) + " set "
                    + Quote_Name(colname) + " = @value" + " where "
                    + Quote_Name(keyname) + " = @keyvalue";
                SQLiteCommand cmd = GetCommand(ModifysqlstrD);
                cmd.Parameters.AddWithValue("@value", strnew ?? "");
                cmd.Parameters.AddWithValue("@keyvalue", keyvalue ?? "");
                if (cmd.ExecuteNonQuery() > 0)
                { return true; }

                return false;
            }
            catch (Exception ex)
            {
                Error_MB("Table_Delect_Cell_Value", ex.ToString());
                return false;
            }
        }

        private void Error_MB(string methods,string message)//弹出错误提示
        {
            // The message box blocks until dismissed; the calling method then carries on and
            // returns its default result.
            MessageBox.Show("来自命名空间SQLiteHelper中方法" + methods + "的错误：\r\n" + message);
        }

        private static string Quote_Name(string name)//以双引号包裹表名或字段名
        {
            // Wraps the name in double quotes and doubles any quote inside it, so my"tab becomes
            // "my""tab" and is read as one identifier; null is treated as an empty name.
            return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
        }

        public System.Data.DataSet Query_Table_Row(string tablename, string key_name, string key_value)//根据某一列的值查询并返回一行数据（适用于查询某一列的值不重复）
        {
            // Every row matching key_value ends up in Tables[0], so callers get more than one row
            // when the value repeats. There is no try, so failures reach the caller.
            string sql = "select * from " + Quote_Name(tablename) + " where " + Quote_Name(key_name) + "=@key_value";
            SQLiteDataAdapter adap = GetAdapter(sql);
            adap.SelectCommand.Parameters.AddWithValue("@key_value", key_value ?? "");
            DataSet myds = new DataSet();
            adap.Fill(myds);
            return myds;
        }
        
        public int Query_Table_Data_Num(string tablename)//查询表中行数
        {
            int num = 0;
            //数据填充器填充数据集
            string sql = "select * from " + Quote_Name(tablename);
            SQLiteDataAdapter adap = GetAdapter(sql);
            DataSet myds = new DataSet();
            adap.Fill(myds);
            // The count comes from loading every row into a DataSet; there is no try, so a missing
            // table throws to the caller.
            num = myds.Tables[0].Rows.Count;
            return num;
        }
        
        public bool Table_Delete_Columns(string tablename,string colname)//删除一个字段
        {
            // A colname that is not a column returns false before the table is rebuilt.
            bool flag = true;
            List<string> listtable = Query_Table_Columns(tablename);//取出表字段名列表并准备更改
            // The lookup here and the exclusion below are case-sensitive, so colname must match
            // the stored name exactly.
            if (!listtable.Contains(colname))//没有这个字段
                return false;
            List<string> listnew = new List<string>();//收集想要保留的字段名
            for (int i = 0; i < listtable.Count; i++)
            {
                if (colname != listtable[i])//除了想要删除的列其他都保留
                    listnew.Add(listtable[i]);
            }

            #region 整理的表定义字符串并初始化要执行的sql语句
            // Every remaining column is declared as text, here and in the table Table_Add
            // rebuilds. Dropping the only column leaves an empty list and an unclosed bracket, so
            // the create fails inside the transaction and is rolled back.
            string CreatTempTablesql = "create temp table temp_table(";
            for (int i = 0; i < listnew.Count; i++)
            {
                if (i != listnew.Count - 1)
                    CreatTempTablesql = CreatTempTablesql + Quote_Name(listnew[i]) + " " + "text,";
                else
                    CreatTempTablesql = CreatTempTablesql + Quote_Name(listnew[i]) + " " + "text)";
            }
            // All five commands are built before the transaction starts; each GetCommand call
            // replaces dbCommand, but the local variables keep their own command objects.
            SQLiteCommand CreatTempTableCmd = GetCommand(CreatTempTablesql);

            string innamestr = "";//将要放数据字段名
            for (int i = 0; i < listnew.Count; i++)
            {
                if (i != listnew.Count - 1)
                    innamestr = innamestr + Quote_Name(listnew[i]) + ",";
                else
                    innamestr = innamestr + Quote_Name(listnew[i]);
            }

            //insert into temp_table(id,name) select id,name from messageinfo
            string toTempsql = "insert into temp_table(" + innamestr + ") select " + innamestr + " from " + Quote_Name(tablename);
            SQLiteCommand toTempCmd = GetCommand(toTempsql);

            string tabledeletesql = "drop table " + Quote_Name(tablename);
            SQLiteCommand tabledeleteCmd = GetCommand(tabledeletesql);

            //insert into messageinfo(id,name) select id,name from temp_table
            string fromTempsql = "insert into " + Quote_Name(tablename) + " (" + innamestr + ") select " + innamestr + " from temp_table";
            SQLiteCommand fromTempCmd = GetCommand(fromTempsql);

            //删除临时数据表
            string droptemptablesql = "drop table temp_table";
            SQLiteCommand droptemptableCmd = GetCommand(droptemptablesql);
            #endregion
            #region 执行删除字段名

            //删除
            SQLiteTransaction tran = null;
            try
            {
                // The order matters: the data is copied out before the drop, and the temp table is
                // dropped only after the rows are copied back in. All of it runs in one
                // transaction, so a failure part way through is rolled back and leaves the
                // original table as it was.
                tran = dbConnection.BeginTransaction();
                CreatTempTableCmd.ExecuteNonQuery();
                toTempCmd.ExecuteNonQuery();
                tabledeleteCmd.ExecuteNonQuery();

                // Table_Add recreates the table under its old name with the kept columns. If it
                // fails, the following insert finds no table and throws, so the transaction is
                // rolled back and false is returned.
                if (!Table_Add(tablename, listnew.ToArray()))
                { flag = false; }

                fromTempCmd.ExecuteNonQuery();
                droptemptableCmd.ExecuteNonQuery();
                tran.Commit();
            }
            catch (Exception ex)
            {
                if (tran != null)
                { tran.Rollback(); }
                Error_MB("Table_Delete_Columns", ex.ToString());
                flag = false;
            }

            #endregion
            return flag;
        }
    }
}
