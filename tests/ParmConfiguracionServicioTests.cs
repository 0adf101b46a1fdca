/*
 * Checks the procedure's lookups against a temporary SQLite table and a caller session that
 * overlap on options A and B, so each assertion shows which source a value came from. The static
 * constructor builds the table and sets GX_DATASTORE_DEFAULT once, before any context calls
 * LoadDataStores. Each test then builds a new caller context, so no session state carries from one
 * test to another.
 */
using System;
using System.IO;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Programs;
using Microsoft.Data.Sqlite;
using Xunit;

public class ParmConfiguracionServicioTests
{
	static ParmConfiguracionServicioTests( )
	{
		string file = Path.GetTempFileName();
		using var connection = new SqliteConnection("Data Source=" + file);
		connection.Open();
		new SqliteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "AFSERCONF20.sql")), connection).ExecuteNonQuery();
		// B keeps its blanks to show that table values come back untrimmed, and N holds a NULL.
		foreach ( var (service, option, value) in new (long, string, string)[] { (1, "A", "table A"), (1, "B", "  table B "), (1, "N", null) } )
		{
			var insert = new SqliteCommand("INSERT INTO [AFSERCONF20] VALUES (@s, @o, @v)", connection);
			insert.Parameters.AddWithValue("@s", service);
			insert.Parameters.AddWithValue("@o", option);
			// ADO.NET binds SQL NULL through DBNull.Value, so a null C# value is swapped for it.
			insert.Parameters.AddWithValue("@v", (object)value ?? DBNull.Value);
			insert.ExecuteNonQuery();
		}
		Environment.SetEnvironmentVariable("GX_DATASTORE_DEFAULT", "Data Source=" + file);
	}

	static GxContext CallerContext( )
	{
		var context = new GxContext();
		DataStoreUtil.LoadDataStores(context);
		// L appears twice to test that the later match wins, and B is all blanks to test that a
		// blank session value falls through to the table.
		context.GetSession().Set("SDT_ParmConfServicio",
			"<SDTParmConfiguracionServicio xmlns=\"SureGx-Privado\">" + Item(1, "A", " session A ") + Item(1, "L", "first") + Item(1, "L", "last") + Item(1, "B", "   ") + "</SDTParmConfiguracionServicio>");
		return context;
	}

	static string Item( long service, string option, string value )
	{
		return $"<SDTParmConfiguracionServicio.SDTParmConfiguracionServicioItem><CGTSCRCodSer>{service}</CGTSCRCodSer><CGTSCRCodOpc>{option}</CGTSCRCodOpc><CGTSCRValOpc>{value}</CGTSCRValOpc></SDTParmConfiguracionServicio.SDTParmConfiguracionServicioItem>";
	}

	[Fact]
	public void ExecuteGivesTheSessionValueTrimmed( )
	{
		new apr_parmconfiguracionservicio(CallerContext()).execute(1, "A", out string value);
		Assert.Equal("session A", value);
	}

	[Theory]
	[InlineData(1, "L", "last")]          // the last match in the session wins
	[InlineData(1, "B", "  table B ")]    // a blank session value falls through to the table, untrimmed
	[InlineData(1, "N", "")]              // a NULL in the table
	[InlineData(2, "A", "")]              // found nowhere
	public void ExecuteUdpReturnsTheLookup( long service, string option, string expected )
	{
		Assert.Equal(expected, new apr_parmconfiguracionservicio(CallerContext()).executeUdp(service, option));
	}

	[Fact]
	public void ExecuteSubmitGivesThisInstancesValueAtQueueTime( )
	{
		var procedure = new apr_parmconfiguracionservicio(CallerContext());
		// This first call fills the instance with "session A" before the queued call.
		procedure.execute(1, "A", out _);
		// The test expects the value this instance already holds, not the L lookup, because a
		// queued call returns at once.
		procedure.executeSubmit(1, "L", out string value);
		Assert.Equal("session A", value);
	}

	[Fact]
	public void ParameterlessConstructorLooksUpOnItsOwnContext( )
	{
		// This instance has no caller session, so A comes from the table.
		Assert.Equal("table A", new apr_parmconfiguracionservicio().executeUdp(1, "A"));
	}
}
