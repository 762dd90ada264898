// A stand-in for SQL Server, for this machine only (no SQL Server can be had here). It listens on
// 127.0.0.1, speaks the part of TDS 7.4 that Mono's SqlClient uses (pre-login, login, SQL batches and
// sp_executesql calls, browse-mode metadata for SqlCommandBuilder) and hands each statement and its
// parameters to SQLite. A new database file is created from the schema script.
// Usage: SqlServer PORT DATABASE-FILE SCHEMA-SCRIPT
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

string connectionString = "Data Source=" + args[1];
if (!File.Exists(args[1]))
{
	using var conn = new SqliteConnection(connectionString);
	conn.Open();
	using var create = conn.CreateCommand();
	create.CommandText = File.ReadAllText(args[2]);
	create.ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
while (true)
{
	var client = listener.AcceptTcpClient();
	new Thread(() => new Session(client, connectionString).Run()) { IsBackground = true }.Start();
}

class Session(TcpClient client, string connectionString)
{
	static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
	readonly Stream stream = client.GetStream();
	readonly MemoryStream reply = new();
	BinaryWriter w = null!;
	int lastDone = -1;

	public void Run()
	{
		using var conn = new SqliteConnection(connectionString);
		conn.Open();
		try
		{
			while (ReadMessage() is (byte type, byte[] data))
			{
				reply.SetLength(0);
				w = new BinaryWriter(reply, Encoding.Unicode, true);
				lastDone = -1;
				switch (type)
				{
					case 0x12: PreLogin(); break;
					// Any login is accepted without checking the user name or password, unlike SQL
					// Server, which rejects a wrong login with an error.
					case 0x10: Login(); break;
					// The batch text goes to SQLite as it stands, so T-SQL that SQLite cannot
					// parse fails here even though SQL Server would run it.
					case 0x01: Batch(conn, Encoding.Unicode.GetString(data, BitConverter.ToInt32(data, 0), data.Length - BitConverter.ToInt32(data, 0))); break;
					case 0x03: Rpc(conn, data); break;
					// Other requests, such as transaction manager requests, get a bare DONE. No
					// transaction begins or ends, unlike SQL Server, which reports the change in
					// an ENVCHANGE token.
					default: Done(0xFD, 0, 0, 0); break;
				}
				if (lastDone >= 0) reply.GetBuffer()[lastDone + 1] &= 0xFE;   // the last DONE ends the reply
				Send(reply.ToArray());
			}
		}
		catch (Exception e)
		{
			if (e is not IOException) Console.Error.WriteLine(e);
		}
		finally { client.Close(); }
	}

	(byte, byte[])? ReadMessage()
	{
		var data = new MemoryStream();
		while (true)
		{
			byte[] header = new byte[8];
			if (!ReadExactly(header)) return null;
			byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
			if (!ReadExactly(body)) return null;
			data.Write(body);
			if ((header[1] & 0x01) != 0) return (header[0], data.ToArray());
		}
	}

	bool ReadExactly(byte[] buffer)
	{
		try { stream.ReadExactly(buffer); return true; }
		catch (EndOfStreamException) { return false; }
	}

	void Send(byte[] payload)
	{
		int offset = 0;
		byte packetId = 1;
		do
		{
			int size = Math.Min(4096 - 8, payload.Length - offset);
			bool last = offset + size == payload.Length;
			stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, packetId++, 0 });
			stream.Write(payload, offset, size);
			offset += size;
		} while (offset < payload.Length);
	}

	void PreLogin()
	{
		// VERSION at offset 11 (6 bytes), ENCRYPTION at 17: 2, encryption not supported.
		w.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 0x02 });
	}

	void Login()
	{
		w.Write((byte)0xE3); w.Write((ushort)8); w.Write((byte)7); w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
		byte[] name = Encoding.Unicode.GetBytes("SQL Server stand-in");
		w.Write((byte)0xAD); w.Write((ushort)(10 + name.Length)); w.Write((byte)1);
		w.Write(new byte[] { 0x74, 0, 0, 0x04 }); w.Write((byte)(name.Length / 2)); w.Write(name); w.Write(new byte[] { 16, 0, 0, 0 });
		Done(0xFD, 0, 0, 0);
	}

	void Batch(SqliteConnection conn, string sql)
	{
		// With FMTONLY on, the statement still runs in SQLite and only the rows are held back,
		// whereas SQL Server returns metadata without executing anything.
		bool fmtOnly = Regex.IsMatch(sql, @"SET\s+FMTONLY\s+ON", RegexOptions.IgnoreCase);
		bool browse = Regex.IsMatch(sql, @"SET\s+NO_BROWSETABLE\s+ON", RegexOptions.IgnoreCase);
		sql = Regex.Replace(sql, @"SET\s+(FMTONLY|NO_BROWSETABLE)\s+(ON|OFF)\s*;?", "", RegexOptions.IgnoreCase);
		Execute(conn, sql, [], fmtOnly, browse, 0xFD);
	}

	// An RPC call: only sp_executesql (procedure id 10) comes from SqlClient's parameterized commands.
	void Rpc(SqliteConnection conn, byte[] data)
	{
		// The procedure id is skipped unread, so every RPC runs as sp_executesql, whatever
		// procedure SQL Server would have called.
		int pos = BitConverter.ToInt32(data, 0) + 2 + 2;   // headers, 0xFFFF, procedure id
		pos += 2;   // option flags
		var values = new List<(string Name, object? Value)>();
		while (pos < data.Length)
		{
			string name = Encoding.Unicode.GetString(data, pos + 1, data[pos] * 2);
			pos += 1 + data[pos] * 2 + 1;   // name, status flags
			byte type = data[pos++];
			object? value = null;
			int length;
			switch (type)
			{
				case 0xE7: case 0xAF: case 0xA7:   // NVARCHAR, BIGCHAR, BIGVARCHAR
					pos += 2 + 5;
					length = BitConverter.ToUInt16(data, pos); pos += 2;
					if (length == 0xFFFF) length = 0;
					else value = (type == 0xE7 ? Encoding.Unicode : Encoding.Latin1).GetString(data, pos, length);
					break;
				case 0x6F:   // DATETIMN: days since 1900 and 1/300 seconds
					length = data[pos + 1]; pos += 2;
					if (length == 8) value = new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(data, pos)).AddMilliseconds(BitConverter.ToInt32(data, pos + 4) * 10 / 3.0);
					break;
				case 0x26:   // INTN
					length = data[pos + 1]; pos += 2;
					if (length > 0) value = length == 8 ? BitConverter.ToInt64(data, pos) : length == 4 ? BitConverter.ToInt32(data, pos) : length == 2 ? BitConverter.ToInt16(data, pos) : data[pos];
					break;
				default: throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
			}
			pos += length;
			values.Add((name, value));
		}
		Execute(conn, (string)values[0].Value!, values.Skip(2), false, false, 0xFF);
		w.Write((byte)0x79); w.Write(0);
		Done(0xFE, 0, 0, 0);
	}

	void Execute(SqliteConnection conn, string sql, IEnumerable<(string Name, object? Value)> parameters, bool fmtOnly, bool browse, byte doneToken)
	{
		if (sql.Trim().Length == 0) { Done(doneToken, 0, 0, 0); return; }
		using var cmd = conn.CreateCommand();
		cmd.CommandText = sql;
		foreach (var p in parameters) cmd.Parameters.AddWithValue(p.Name, p.Value ?? DBNull.Value);
		try
		{
			using var reader = cmd.ExecuteReader();
			bool results = false;
			do
			{
				if (reader.FieldCount == 0) continue;
				results = true;
				char[] kinds = Columns(reader, browse);
				long rows = 0;
				while (!fmtOnly && reader.Read())
				{
					Row(reader, kinds);
					rows++;
				}
				Done(doneToken, 0x10, 0xC1, rows);
			} while (reader.NextResult());
			if (!results) Done(doneToken, 0x10, 0xC3, reader.RecordsAffected);
		}
		catch (SqliteException e)
		{
			// A primary key or unique failure is SQL Server's 2627, which the serializers expect.
			Error(e.SqliteExtendedErrorCode is 1555 or 2067 ? 2627 : 50000, e.Message);
			Done(doneToken, 0x02, 0, 0);
		}
	}

	// COLMETADATA: n = nvarchar, d = datetime, i = int; in browse mode also TABNAME and COLINFO.
	char[] Columns(SqliteDataReader reader, bool browse)
	{
		var kinds = new char[reader.FieldCount];
		w.Write((byte)0x81); w.Write((ushort)reader.FieldCount);
		for (int i = 0; i < reader.FieldCount; i++)
		{
			string type = reader.GetDataTypeName(i).ToLowerInvariant();
			kinds[i] = type.StartsWith("datetime") ? 'd' : type.Contains("int") ? 'i' : 'n';
			w.Write(0); w.Write((ushort)0x09);   // user type; nullable, updatable
			if (kinds[i] == 'd') w.Write(new byte[] { 0x6F, 8 });
			else if (kinds[i] == 'i') w.Write(new byte[] { 0x26, 4 });
			else { w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(Collation); }
			WriteBVarChar(reader.GetName(i));
		}
		if (!browse) return kinds;

		DataTable schema = reader.GetSchemaTable();
		var tables = schema.Rows.Cast<DataRow>().Select(r => r["BaseTableName"] as string ?? "").Where(t => t.Length > 0).Distinct().ToList();
		var tableNames = new MemoryStream();
		foreach (string table in tables)
		{
			tableNames.WriteByte(1);
			tableNames.Write(BitConverter.GetBytes((ushort)table.Length));
			tableNames.Write(Encoding.Unicode.GetBytes(table));
		}
		w.Write((byte)0xA4); w.Write((ushort)tableNames.Length); w.Write(tableNames.ToArray());

		var info = new MemoryStream();
		for (int i = 0; i < reader.FieldCount; i++)
		{
			DataRow column = schema.Rows[i];
			int table = tables.IndexOf(column["BaseTableName"] as string ?? "") + 1;
			string baseName = column["BaseColumnName"] as string ?? reader.GetName(i);
			byte status = (byte)((table == 0 ? 0x04 : 0) | (column["IsKey"] is true ? 0x08 : 0) | (baseName != reader.GetName(i) ? 0x20 : 0));
			info.Write(new byte[] { (byte)(i + 1), (byte)table, status });
			if ((status & 0x20) != 0) { info.WriteByte((byte)baseName.Length); info.Write(Encoding.Unicode.GetBytes(baseName)); }
		}
		w.Write((byte)0xA5); w.Write((ushort)info.Length); w.Write(info.ToArray());
		return kinds;
	}

	void Row(SqliteDataReader reader, char[] kinds)
	{
		w.Write((byte)0xD1);
		for (int i = 0; i < kinds.Length; i++)
		{
			bool isNull = reader.IsDBNull(i);
			if (kinds[i] == 'd')
			{
				if (isNull) { w.Write((byte)0); continue; }
				DateTime value = reader.GetDateTime(i);
				w.Write((byte)8); w.Write((value.Date - new DateTime(1900, 1, 1)).Days); w.Write((int)Math.Round(value.TimeOfDay.TotalMilliseconds * 3 / 10));
			}
			else if (kinds[i] == 'i')
			{
				if (isNull) { w.Write((byte)0); continue; }
				w.Write((byte)4); w.Write(reader.GetInt32(i));
			}
			else
			{
				if (isNull) { w.Write((ushort)0xFFFF); continue; }
				byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture)!);
				w.Write((ushort)text.Length); w.Write(text);
			}
		}
	}

	void Error(int number, string message)
	{
		byte[] text = Encoding.Unicode.GetBytes(message);
		w.Write((byte)0xAA); w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + 1 + 4));
		w.Write(number); w.Write((byte)1); w.Write((byte)14);
		w.Write((ushort)message.Length); w.Write(text); w.Write((byte)0); w.Write((byte)0); w.Write(1);
	}

	// DONE, DONEINPROC or DONEPROC, with the MORE bit set until the reply's last one.
	void Done(byte token, ushort status, ushort command, long rows)
	{
		lastDone = (int)reply.Position;
		w.Write(token); w.Write((ushort)(status | 0x01)); w.Write(command); w.Write(rows);
	}

	void WriteBVarChar(string text)
	{
		w.Write((byte)text.Length); w.Write(Encoding.Unicode.GetBytes(text));
	}
}
