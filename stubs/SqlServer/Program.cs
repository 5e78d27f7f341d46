// Stand-in for SQL Server (SolnoVo cannot have a real one here). It listens on 127.0.0.1 (port: the setting
// SQLSERVER_PORT, default 1433) and speaks the part of TDS 7.4 that Mono's System.Data.SqlClient uses:
// PRELOGIN (encryption not supported), LOGIN7, SQL batches, RPC sp_executesql with parameters, result sets and
// errors. Each login is checked by PostgreSQL (PGHOST, PGPORT; "master" is PostgreSQL's "postgres"), and each
// statement is handed on to PostgreSQL after catalog.sql has laid SQL Server's catalogue views over it.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

/// <summary>
/// Main accepts connections without end and gives each one its own background thread and Session. A
/// Session reads whole TDS messages and dispatches on their packet type. It runs statements on its
/// own PostgreSQL connection and sends back the tokens that Tokens builds, split into packets of
/// the negotiated size.
/// </summary>
static class Program
{
	static void Main()
	{
		int port = int.Parse(Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "1433");
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
		}
	}
}

/// <summary>One client connection and the PostgreSQL session behind it.</summary>
class Session
{
	static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };  // SQL_Latin1_General_CP1_CI_AS
	static readonly string Catalog = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "catalog.sql"));
	readonly TcpClient client;
	readonly NetworkStream stream;
	NpgsqlConnection pg;
	int packetSize = 4096;

	public Session(TcpClient client)
	{
		this.client = client;
		stream = client.GetStream();
	}

	public void Run()
	{
		try
		{
			while (true)
			{
				byte[] message = ReadMessage(out int type);
				if (message == null)
					break;
				// Message types not listed here, such as a transaction manager request, get no
				// reply at all, unlike SQL Server, which answers each request.
				if (type == 0x12)
					PreLogin();
				else if (type == 0x10 && !Login(message))
					break;
				else if (type == 0x01)
					Execute(Translate(Encoding.Unicode.GetString(message, SkipHeaders(message), message.Length - SkipHeaders(message))), null, false);
				else if (type == 0x03)
					Rpc(message);
				else if (type == 0x06)
					Send(new Tokens().Done(0x0020, 0, 0));
			}
		}
		catch (IOException) { }
		finally
		{
			pg?.Dispose();
			client.Close();
		}
	}

	byte[] ReadMessage(out int type)
	{
		MemoryStream message = new MemoryStream();
		type = 0;
		byte[] header = new byte[8];
		do
		{
			if (!ReadFully(header))
				return null;
			type = header[0];
			byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
			if (!ReadFully(body))
				return null;
			message.Write(body);
		} while ((header[1] & 1) == 0);
		return message.ToArray();
	}

	bool ReadFully(byte[] buffer)
	{
		for (int read = 0, n; read < buffer.Length; read += n)
			if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0)
				return false;
		return true;
	}

	void Send(Tokens tokens)
	{
		byte[] data = tokens.ToArray();
		int chunk = packetSize - 8;
		byte packetId = 1;
		for (int offset = 0; offset < data.Length || offset == 0; offset += chunk)
		{
			int length = Math.Min(chunk, data.Length - offset);
			bool last = offset + length >= data.Length;
			stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 });
			stream.Write(data, offset, length);
			if (last)
				break;
		}
	}

	void PreLogin()
	{
		// VERSION, ENCRYPTION (2: not supported), INSTOPT, THREADID, MARS, then the terminator.
		byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
		Tokens tokens = new Tokens();
		int offset = options.Length * 5 + 1;
		for (int i = 0; i < options.Length; i++)
		{
			tokens.Byte(i).Byte(offset >> 8).Byte(offset).Byte(0).Byte(options[i].Length);
			offset += options[i].Length;
		}
		tokens.Byte(0xFF);
		foreach (byte[] option in options)
			tokens.Bytes(option);
		Send(tokens);
	}

	bool Login(byte[] login)
	{
		string Field(int at) => Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, at), BitConverter.ToUInt16(login, at + 2) * 2);
		string user = Field(40);
		byte[] password = new byte[BitConverter.ToUInt16(login, 46) * 2];
		for (int i = 0; i < password.Length; i++)
		{
			int b = login[BitConverter.ToUInt16(login, 44) + i] ^ 0xA5;
			password[i] = (byte)((b & 0x0F) << 4 | b >> 4);
		}
		string database = Field(68);
		int requested = BitConverter.ToInt32(login, 8);
		try
		{
			if (user.Length == 0)
				throw new InvalidOperationException("Windows authentication is not supported; give a SQL Server login.");
			NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder
			{
				Host = Environment.GetEnvironmentVariable("PGHOST") ?? "127.0.0.1",
				Port = int.Parse(Environment.GetEnvironmentVariable("PGPORT") ?? "5432"),
				Username = user,
				Password = Encoding.Unicode.GetString(password),
				Database = database.Length == 0 || database.Equals("master", StringComparison.OrdinalIgnoreCase) ? "postgres" : database,
				Pooling = false,
			};
			pg = new NpgsqlConnection(builder.ConnectionString);
			pg.Open();
			using (NpgsqlCommand command = new NpgsqlCommand(Catalog, pg))
				command.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			Send(new Tokens().Error(18456, 14, "Login failed for user '" + user + "'. " + ex.Message).Done(0x0002, 0, 0));
			return false;
		}
		if (requested >= 512 && requested <= 32767)
			packetSize = requested;
		string name = database.Length == 0 ? "master" : database;
		Tokens tokens = new Tokens();
		tokens.EnvChange(1, name, name);
		tokens.Byte(0xE3).UShort(3 + Collation.Length).Byte(7).Byte(Collation.Length).Bytes(Collation).Byte(0);
		Tokens ack = new Tokens().Byte(1).Bytes(new byte[] { 0x74, 0, 0, 4 }).BVarChar("Microsoft SQL Server").Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
		tokens.Byte(0xAD).UShort(ack.Length).Bytes(ack.ToArray());
		tokens.EnvChange(4, packetSize.ToString(), packetSize.ToString());
		Send(tokens.Done(0, 0, 0));
		return true;
	}

	/// <summary>Rewrites what T-SQL names that PostgreSQL does not know into the objects catalog.sql laid out.</summary>
	static string Translate(string sql)
	{
		if (Regex.IsMatch(sql, @"^\s*exec(ute)?\s+(master\.dbo\.)?sp_databases\s*;?\s*$", RegexOptions.IgnoreCase))
			return "SELECT * FROM pg_temp.sp_databases ORDER BY 1";
		sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.(\w+)", m => "pg_temp.information_schema_" + m.Groups[1].Value.ToLowerInvariant(), RegexOptions.IgnoreCase);
		sql = Regex.Replace(sql, @"\bsys\.(\w+)", m => "pg_temp.sys_" + m.Groups[1].Value.ToLowerInvariant(), RegexOptions.IgnoreCase);
		sql = Regex.Replace(sql, @"\b(OBJECT_ID|OBJECT_NAME|COLUMNPROPERTY|QUOTENAME|DB_NAME)\s*\(", m => "pg_temp." + m.Groups[1].Value.ToLowerInvariant() + "(", RegexOptions.IgnoreCase);
		sql = Regex.Replace(sql, @"\bnvarchar\b", "varchar", RegexOptions.IgnoreCase);
		return Regex.Replace(sql, @"\[([^\]]+)\]", "\"$1\"");
	}

	static int SkipHeaders(byte[] message)
	{
		return BitConverter.ToInt32(message, 0);
	}

	void Rpc(byte[] message)
	{
		int at = SkipHeaders(message);
		int nameLength = BitConverter.ToUInt16(message, at);
		at += 2;
		if (nameLength == 0xFFFF)
			at += 2;  // a procedure id: 10 is sp_executesql, the only one SqlClient sends here
		else
			at += nameLength * 2;
		at += 2;  // option flags
		List<NpgsqlParameter> parameters = new List<NpgsqlParameter>();
		while (at < message.Length)
		{
			string name = Encoding.Unicode.GetString(message, at + 1, message[at] * 2);
			at += 1 + message[at] * 2 + 1;
			parameters.Add(new NpgsqlParameter(name.TrimStart('@'), ReadValue(message, ref at) ?? DBNull.Value));
		}
		string statement = Translate((string)parameters[0].Value);
		Execute(statement, parameters.Skip(2).ToList(), true);
	}

	/// <summary>Reads a parameter's TYPE_INFO and value.</summary>
	static object ReadValue(byte[] m, ref int at)
	{
		byte type = m[at++];
		switch (type)
		{
			case 0x26:  // INTN
			case 0x68:  // BITN
			case 0x6D:  // FLTN
				at++;
				int size = m[at++];
				at += size;
				if (size == 0)
					return null;
				if (type == 0x68)
					return m[at - 1] != 0;
				if (type == 0x6D)
					return size == 8 ? BitConverter.ToDouble(m, at - 8) : BitConverter.ToSingle(m, at - 4);
				return size == 8 ? BitConverter.ToInt64(m, at - 8) : size == 4 ? BitConverter.ToInt32(m, at - 4) : size == 2 ? BitConverter.ToInt16(m, at - 2) : (object)m[at - 1];
			case 0xE7:  // NVARCHAR
			case 0xEF:  // NCHAR
			case 0xA7:  // BIGVARCHAR
			case 0xAF:  // BIGCHAR
				bool unicode = type == 0xE7 || type == 0xEF;
				int maxLength = BitConverter.ToUInt16(m, at);
				at += 2 + 5;
				MemoryStream data = new MemoryStream();
				if (maxLength == 0xFFFF)
				{
					ulong total = BitConverter.ToUInt64(m, at);
					at += 8;
					if (total == ulong.MaxValue)
						return null;
					for (int chunk; (chunk = BitConverter.ToInt32(m, at)) != 0; at += 4 + chunk)
						data.Write(m, at + 4, chunk);
					at += 4;
				}
				else
				{
					int length = BitConverter.ToUInt16(m, at);
					at += 2;
					if (length == 0xFFFF)
						return null;
					data.Write(m, at, length);
					at += length;
				}
				return (unicode ? Encoding.Unicode : Encoding.Latin1).GetString(data.ToArray());
			// Parameters sent as decimal, date and time, uniqueidentifier or binary types reach
			// this exception, unlike SQL Server, which accepts them.
			default:
				throw new NotSupportedException("The stand-in does not take parameters of TDS type 0x" + type.ToString("X2") + ".");
		}
	}

	void Execute(string sql, List<NpgsqlParameter> parameters, bool rpc)
	{
		Tokens tokens = new Tokens();
		try
		{
			using NpgsqlCommand command = new NpgsqlCommand(sql, pg);
			if (parameters != null)
				command.Parameters.AddRange(parameters.ToArray());
			using NpgsqlDataReader reader = command.ExecuteReader();
			do
			{
				long count = 0;
				if (reader.FieldCount > 0)
				{
					Type[] types = new Type[reader.FieldCount];
					tokens.Byte(0x81).UShort(reader.FieldCount);
					for (int i = 0; i < reader.FieldCount; i++)
					{
						types[i] = reader.GetFieldType(i);
						tokens.Int(0).UShort(1);
						// Only integer, bit and floating columns keep a numeric TDS type, and uint
						// goes out as an 8-byte integer. Every other column, decimal, money,
						// datetime and uniqueidentifier included, goes out as NVARCHAR(4000) text,
						// unlike SQL Server, which sends each column in its own type.
						if (types[i] == typeof(int) || types[i] == typeof(short) || types[i] == typeof(long) || types[i] == typeof(uint))
							tokens.Byte(0x26).Byte(types[i] == typeof(int) || types[i] == typeof(short) ? 4 : 8);
						else if (types[i] == typeof(bool))
							tokens.Byte(0x68).Byte(1);
						else if (types[i] == typeof(double) || types[i] == typeof(float))
							tokens.Byte(0x6D).Byte(8);
						else
							tokens.Byte(0xE7).UShort(8000).Bytes(Collation);
						tokens.BVarChar(ColumnName(reader.GetName(i), sql));
					}
					while (reader.Read())
					{
						tokens.Byte(0xD1);
						for (int i = 0; i < types.Length; i++)
							tokens.Value(reader.IsDBNull(i) ? null : reader.GetValue(i), types[i]);
						count++;
					}
				}
				// Every result closes with a DONE marked as a SELECT, whose count is the number of
				// rows sent, so an INSERT, UPDATE or DELETE reports 0 rows affected. SQL Server
				// reports the rows the statement changed.
				tokens.Done(rpc ? 0x0011 : 0x0010, 0xC1, count, rpc ? 0xFF : 0xFD);
			} while (reader.NextResult());
		}
		catch (PostgresException ex)
		{
			// Only PostgreSQL's undefined-table state becomes SQL Server error 208; every other
			// PostgreSQL error goes out as 50000 with PostgreSQL's text, where SQL Server would
			// give its own error number.
			tokens = new Tokens().Error(ex.SqlState == "42P01" ? 208 : 50000, 16, ex.MessageText).Done(0x0002, 0xC1, 0, rpc ? 0xFF : 0xFD);
		}
		catch (Exception ex) when (ex is NotSupportedException || ex is InvalidCastException || ex is FormatException)
		{
			tokens = new Tokens().Error(50000, 16, ex.Message).Done(0x0002, 0xC1, 0, rpc ? 0xFF : 0xFD);
		}
		if (rpc)
			tokens.Byte(0x79).Int(0).Done(0, 0xE0, 0, 0xFE);
		Send(tokens);
	}

	/// <summary>PostgreSQL folds names to lower case; SQL Server answers with the name as the query spells it.</summary>
	static string ColumnName(string name, string sql)
	{
		Match match = Regex.Match(sql, @"(?<![\w.])" + Regex.Escape(name) + @"\b", RegexOptions.IgnoreCase);
		if (!match.Success)
			match = Regex.Match(sql, @"\b" + Regex.Escape(name) + @"\b", RegexOptions.IgnoreCase);
		return match.Success ? match.Value : name;
	}
}

/// <summary>Writes the tokens of a TDS response.</summary>
class Tokens
{
	readonly MemoryStream data = new MemoryStream();

	public int Length => (int)data.Length;
	public byte[] ToArray() => data.ToArray();
	public Tokens Byte(int value) { data.WriteByte((byte)value); return this; }
	public Tokens Bytes(byte[] value) { data.Write(value); return this; }
	public Tokens UShort(int value) => Bytes(BitConverter.GetBytes((ushort)value));
	public Tokens Int(int value) => Bytes(BitConverter.GetBytes(value));
	public Tokens BVarChar(string value) => Byte(value.Length).Bytes(Encoding.Unicode.GetBytes(value));
	public Tokens USVarChar(string value) => UShort(value.Length).Bytes(Encoding.Unicode.GetBytes(value));

	public Tokens EnvChange(int type, string newValue, string oldValue)
	{
		return Byte(0xE3).UShort(3 + 2 * (newValue.Length + oldValue.Length)).Byte(type).BVarChar(newValue).BVarChar(oldValue);
	}

	public Tokens Done(int status, int command, long count, int token = 0xFD)
	{
		return Byte(token).UShort(status).UShort(command).Bytes(BitConverter.GetBytes(count));
	}

	public Tokens Error(int number, int severity, string message)
	{
		if (message.Length > 4000)
			message = message.Substring(0, 4000);
		Tokens body = new Tokens().Int(number).Byte(1).Byte(severity).USVarChar(message).BVarChar("SQLSTANDIN").BVarChar("").Int(1);
		return Byte(0xAA).UShort(body.Length).Bytes(body.ToArray());
	}

	public void Value(object value, Type type)
	{
		if (type == typeof(int) || type == typeof(short) || type == typeof(long) || type == typeof(uint))
		{
			bool wide = type == typeof(long) || type == typeof(uint);
			if (value == null)
				Byte(0);
			else if (wide)
				Byte(8).Bytes(BitConverter.GetBytes(Convert.ToInt64(value)));
			else
				Byte(4).Int(Convert.ToInt32(value));
		}
		else if (type == typeof(bool))
		{
			if (value == null) Byte(0); else Byte(1).Byte((bool)value ? 1 : 0);
		}
		else if (type == typeof(double) || type == typeof(float))
		{
			if (value == null) Byte(0); else Byte(8).Bytes(BitConverter.GetBytes(Convert.ToDouble(value)));
		}
		else if (value == null)
			UShort(0xFFFF);
		else
		{
			string text = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
			// Text is cut at 4000 characters, so longer values come back shortened, unlike SQL
			// Server, which returns them whole.
			if (text.Length > 4000)
				text = text.Substring(0, 4000);
			UShort(text.Length * 2).Bytes(Encoding.Unicode.GetBytes(text));
		}
	}
}
