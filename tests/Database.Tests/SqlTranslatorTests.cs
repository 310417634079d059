/*
 * Each test checks SqlTranslator.Translate, a string-in, string-out call, by comparing its output
 * with the exact PostgreSQL text expected. The comparisons are exact string matches, so spacing,
 * letter case and newlines carried over from the input are part of each rule. No state is shared
 * and no call order is needed, because every assertion translates its own input.
 */
using SqlServerStandIn;
using Xunit;

namespace Database.Tests
{
    /// <summary>
    /// The stand-in's rewrites of the program's T-SQL into PostgreSQL, one rule group a test, on statements the
    /// program sends (its given SQL and what EF6's SqlClient provider generates).
    /// </summary>
    public class SqlTranslatorTests
    {
        [Fact]
        public void Names_lose_brackets_and_dbo_and_reserved_words_stay_quoted()
        {
            // Bracketed names are lowercased and unbracketed ones such as ClientCode and
            // @ClientCode keep their case; [dbo] disappears while the [Appraisal] schema stays as
            // appraisal; [Group] turns into a quoted "group" because group is a reserved word;
            // N'x' loses its N.
            Assert.Equal(
                "SELECT d.code, d.\"group\" FROM clients AS d JOIN appraisal.evaluationtype t ON t.name = 'x' WHERE ClientCode = @ClientCode",
                SqlTranslator.Translate("SELECT d.[Code], d.[Group] FROM [dbo].[Clients] AS d JOIN [Appraisal].[EvaluationType] t ON t.[Name] = N'x' WHERE ClientCode = @ClientCode"));
            // A three-part name keeps only its table, and unbracketed Branches keeps its case; the
            // doubled quote inside the literal survives after the N prefix is dropped.
            Assert.Equal("SELECT * FROM Branches WHERE Name = 'it''s'", SqlTranslator.Translate("SELECT * FROM [DALTATO.ERP_Client].dbo.Branches WHERE Name = N'it''s'"));
        }

        [Fact]
        public void Top_becomes_a_limit_at_the_end_of_its_select()
        {
            // TOP (2) keeps its parentheses and moves to the end as LIMIT (2), after the WHERE
            // clause.
            Assert.Equal(
                "SELECT extent1.username AS username FROM securityuser AS extent1 WHERE extent1.username = @p__linq__0 LIMIT (2)",
                SqlTranslator.Translate("SELECT TOP (2) [Extent1].[UserName] AS [UserName] FROM [dbo].[SecurityUser] AS [Extent1] WHERE [Extent1].[UserName] = @p__linq__0"));
            // The end of the select that holds TOP here is the subquery, so LIMIT 1 goes before
            // its closing parenthesis, after its ORDER BY, and the outer OFFSET/FETCH paging is
            // left untouched.
            Assert.Equal(
                "SELECT x.a FROM (SELECT a FROM t ORDER BY a LIMIT 1) AS x ORDER BY x.a OFFSET @skip ROWS FETCH NEXT @take ROWS ONLY",
                SqlTranslator.Translate("SELECT x.a FROM (SELECT TOP 1 a FROM t ORDER BY a) AS x ORDER BY x.a OFFSET @skip ROWS FETCH NEXT @take ROWS ONLY"));
        }

        [Fact]
        public void Efs_insert_and_read_back_of_the_identity_is_one_insert_returning_it()
        {
            // EF's insert and its read-back (the SELECT filtered by @@ROWCOUNT and
            // scope_identity()) collapse into one INSERT INTO ... RETURNING the key column; the
            // newline before VALUES stays and the trailing SELECT is dropped entirely.
            Assert.Equal(
                "INSERT INTO securityloginlog(username, status)\nVALUES (@0, @1) RETURNING securityloginlogcode",
                SqlTranslator.Translate("INSERT [dbo].[SecurityLoginLog]([UserName], [Status])\nVALUES (@0, @1)\nSELECT [SecurityLoginLogCode]\nFROM [dbo].[SecurityLoginLog]\nWHERE @@ROWCOUNT > 0 AND [SecurityLoginLogCode] = scope_identity()"));
            // A DELETE written without FROM gains one.
            Assert.Equal("DELETE FROM securityloginlog\nWHERE (securityloginlogcode = @0)", SqlTranslator.Translate("DELETE [dbo].[SecurityLoginLog]\nWHERE ([SecurityLoginLogCode] = @0)"));
        }

        [Fact]
        public void Given_sql_identity_and_row_count_reads_follow_the_change()
        {
            // SCOPE_IDENTITY() becomes lastval() and INT becomes integer; the space before the
            // column list, absent at 36, is carried over as written.
            Assert.Equal(
                "INSERT INTO backgroundevent (clientcode) VALUES (@ClientCode); SELECT CAST(lastval() AS integer)",
                SqlTranslator.Translate("INSERT INTO [dbo].[BackgroundEvent] ([ClientCode]) VALUES (@ClientCode); SELECT CAST(SCOPE_IDENTITY() AS INT)"));
            // SELECT @@ROWCOUNT after an UPDATE wraps the update in a CTE named rowcount_change
            // that RETURNING 1 and counts it; the space before the original semicolon stays, which
            // gives two spaces before RETURNING.
            Assert.Equal(
                "WITH rowcount_change AS (UPDATE BranchGroups SET Name = @Name WHERE BranchGroupId = 3  RETURNING 1) SELECT CAST(COUNT(*) AS integer) FROM rowcount_change",
                SqlTranslator.Translate("UPDATE BranchGroups SET Name = @Name WHERE BranchGroupId = 3 ;SELECT @@ROWCOUNT"));
        }

        [Fact]
        public void Functions_take_their_postgresql_forms()
        {
            // CHARINDEX(find, in) swaps its arguments for STRPOS(in, find), keeping the original
            // leading space of " Name" and no space after the comma.
            Assert.Equal(
                "SELECT COALESCE(MAX(ClientCode), 0) + 1, LOCALTIMESTAMP, STRPOS( Name,',') FROM clients",
                SqlTranslator.Translate("SELECT ISNULL(MAX(ClientCode), 0) + 1, GETDATE(), CHARINDEX(',', Name) FROM [dbo].[Clients]"));
            // The nested convert to varchar style 102 and back to datetime2 (a date with its time
            // cut off) becomes date_trunc('day', ...), and DATEPART is cast to integer; the odd
            // spaces come from the argument text carried over.
            Assert.Equal(
                "SELECT CAST(EXTRACT(year FROM ( e.hiredate)) AS integer), date_trunc('day',  e.hiredate), CAST(e.code AS varchar(50)) FROM employees e",
                SqlTranslator.Translate("SELECT DATEPART (year, [e].[HireDate]), convert (datetime2, convert(varchar(255), [e].[HireDate], 102) ,  102), CONVERT(nvarchar(50), [e].[Code]) FROM [dbo].[Employees] e"));
            // a list of doubles, as EF sends a Contains over one
            Assert.Equal(
                "SELECT extent1.requestcode FROM disclaimerrequestsignature AS extent1 WHERE extent1.requestcode IN (CAST(1 as float(53)), CAST(2.5 as float(53)))",
                SqlTranslator.Translate("SELECT [Extent1].[RequestCode] FROM [dbo].[DisclaimerRequestSignature] AS [Extent1] WHERE [Extent1].[RequestCode] IN (cast(1 as float(53)), cast(2.5 as float(53)))"));
        }

        [Fact]
        public void Flags_cast_to_bit_are_boolean_and_strings_join_with_pipes()
        {
            // cast(... as bit) becomes CAST(... as boolean), with cast uppercased and the
            // lowercase as kept.
            Assert.Equal(
                "SELECT CASE WHEN (extent1.isactive = 1) THEN CAST(1 as boolean) ELSE CAST(0 as boolean) END AS c1 FROM securityuser AS extent1",
                SqlTranslator.Translate("SELECT CASE WHEN ([Extent1].[IsActive] = 1) THEN cast(1 as bit) ELSE cast(0 as bit) END AS [C1] FROM [dbo].[SecurityUser] AS [Extent1]"));
            // A + between strings becomes ||, and only the bracketed table name is lowercased.
            Assert.Equal(
                "UPDATE branches SET LogDatabaseName = DatabaseName || 'Log' WHERE BranchId = @BranchId",
                SqlTranslator.Translate("UPDATE [dbo].[Branches] SET LogDatabaseName = DatabaseName + 'Log' WHERE BranchId = @BranchId"));
        }

        [Fact]
        public void Statements_in_one_batch_are_separated_and_session_options_dropped()
        {
            // SET NOCOUNT ON is dropped, the INSERT and the SELECT that follows it without a
            // separator are split by "; ", and @@IDENTITY becomes a bare lastval().
            Assert.Equal(
                "INSERT INTO t (a) VALUES (@a); SELECT lastval()",
                SqlTranslator.Translate("SET NOCOUNT ON; INSERT INTO [dbo].[T] ([A]) VALUES (@a) SELECT @@IDENTITY"));
            // The SELECTs that feed an INSERT, joined by UNION ALL, are one statement and are not
            // split.
            Assert.Equal("INSERT INTO t (a) SELECT b FROM u UNION ALL SELECT c FROM v", SqlTranslator.Translate("INSERT INTO t (a) SELECT b FROM u UNION ALL SELECT c FROM v"));
            // A DBCC command becomes an empty DO block, and its trailing CRLF goes with it.
            Assert.Equal("DO $$BEGIN END$$", SqlTranslator.Translate("DBCC SHRINKFILE ([ERP_Branch_Log], 5)\r\n"));
            // An IF NOT EXISTS batch that creates a function through sp_executesql is also
            // replaced whole by an empty DO block.
            Assert.Equal("DO $$BEGIN END$$", SqlTranslator.Translate(
                "IF NOT EXISTS(SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[f_split]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT')) BEGIN execute dbo.sp_executesql @statement = N'Create function [dbo].[f_split] ( @param nvarchar(max), @delimiter char(1)) returns @t table (val nvarchar(max), seq int) as begin RETURN end' END "));
        }
    }
}
