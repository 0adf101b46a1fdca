/*
 * Builds a SQLite file from the table script with two rows for service 7, points the Default data
 * store at it, and gives the caller's context a session list that also holds MAIL, so each printed
 * value shows whether it came from the session or the table. The order matters: LoadDataStores
 * reads the environment once, so GX_DATASTORE_DEFAULT must be set before it runs, or the context
 * has no Default store.
 */
#:project ../src/GeneXus.Programs.csproj
// The caller's part: a SQLite file with the table, the data store setting, a context whose
// session holds the service settings, then the procedure's three calls.
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Programs;
using Microsoft.Data.Sqlite;

string file = Path.Combine(Path.GetTempPath(), "afserconf20-example.db");
// Each run starts from a new file; File.Delete does nothing when the file is absent.
File.Delete(file);
using (var connection = new SqliteConnection("Data Source=" + file))
{
	connection.Open();
	// The script path is resolved from this file's directory, so the run does not depend on the
	// working directory.
	new SqliteCommand(File.ReadAllText(Path.Combine((string)AppContext.GetData("EntryPointFileDirectoryPath")!, "../src/AFSERCONF20.sql")), connection).ExecuteNonQuery();
	foreach (var (option, value) in new[] { ("MAIL", "table@example.org"), ("PORT", "25") })
	{
		var insert = new SqliteCommand("INSERT INTO [AFSERCONF20] VALUES (@service, @option, @value)", connection);
		insert.Parameters.AddWithValue("@service", 7);
		insert.Parameters.AddWithValue("@option", option);
		insert.Parameters.AddWithValue("@value", value);
		insert.ExecuteNonQuery();
	}
}
// DEFAULT still matches the "Default" store the provider asks for, because the context's store
// dictionary ignores case.
Environment.SetEnvironmentVariable("GX_DATASTORE_DEFAULT", "Data Source=" + file);

var context = new GxContext();
DataStoreUtil.LoadDataStores(context);
// The session MAIL differs from the table's MAIL and is padded with blanks, so the output shows
// both where the value came from and that it was trimmed.
context.GetSession().Set("SDT_ParmConfServicio", "<SDTParmConfiguracionServicio xmlns=\"SureGx-Privado\"><SDTParmConfiguracionServicio.SDTParmConfiguracionServicioItem><CGTSCRCodSer>7</CGTSCRCodSer><CGTSCRCodOpc>MAIL</CGTSCRCodOpc><CGTSCRValOpc> session@example.org </CGTSCRValOpc></SDTParmConfiguracionServicio.SDTParmConfiguracionServicioItem></SDTParmConfiguracionServicio>");

var procedure = new apr_parmconfiguracionservicio(context);
procedure.execute(7, "MAIL", out string mail);
Console.WriteLine($"execute MAIL (session): '{mail}'");
Console.WriteLine($"executeUdp PORT (table): '{procedure.executeUdp(7, "PORT")}'");
procedure.executeSubmit(7, "MAIL", out string queued);
Console.WriteLine($"executeSubmit MAIL (value at queue time): '{queued}'");
Console.WriteLine($"executeUdp HOST (nowhere): '{procedure.executeUdp(7, "HOST")}'");
// No context is passed here, so the session item set above is not given to this instance; the
// label expects the table's MAIL.
Console.WriteLine($"own context, MAIL (table): '{new apr_parmconfiguracionservicio().executeUdp(7, "MAIL")}'");
