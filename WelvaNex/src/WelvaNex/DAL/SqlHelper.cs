/*
 * Every call opens its own connection from the given string and disposes it before returning,
 * except ExecuteReader, which hands the connection over to the reader it returns. The overloads
 * that take a procedure name build an EXEC text with one positional parameter per value. The
 * CommandType overloads run the given text unchanged and take no parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace WelvaNex.DAL
{
	/// <summary>
	/// Runs a stored procedure as the text command "EXEC name @p0, @p1, ...", one parameter per
	/// value, so the values reach the procedure by position.
	/// </summary>
	public class SqlHelper
	{
		private static SqlCommand CreateCommand(SqlConnection connection, string procedureName, object[] parameterValues)
		{
			// For procedure "P" with values {5, null}, the text becomes "EXEC P @p0, @p1", with
			// @p0 = 5 and @p1 = DBNull.Value. The null is swapped out because a parameter whose
			// Value is null is not sent at all.
			SqlCommand command = new SqlCommand("EXEC " + procedureName, connection);
			for (int i = 0; i < parameterValues.Length; i++)
			{
				command.CommandText += (i == 0 ? " @p" : ", @p") + i;
				command.Parameters.AddWithValue("@p" + i, parameterValues[i] ?? DBNull.Value);
			}
			return command;
		}

		/// <summary>
		/// The reader keeps its connection open until it is closed.
		/// </summary>
		public static IDataReader ExecuteReader(string connectionString, string procedureName, params object[] parameterValues)
		{
			SqlConnection connection = new SqlConnection(connectionString);
			connection.Open();
			try
			{
				// CloseConnection ties the connection to the reader, so closing the reader (as
				// CBO's fill methods do) closes the connection as well.
				return CreateCommand(connection, procedureName, parameterValues).ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				// No reader owns the connection when the command fails, so it is closed here
				// before the exception goes on.
				connection.Close();
				throw;
			}
		}

		public static object ExecuteScalar(string connectionString, string procedureName, params object[] parameterValues)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				connection.Open();
				return CreateCommand(connection, procedureName, parameterValues).ExecuteScalar();
			}
		}

		public static int ExecuteNonQuery(string connectionString, string procedureName, params object[] parameterValues)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				connection.Open();
				return CreateCommand(connection, procedureName, parameterValues).ExecuteNonQuery();
			}
		}

		public static DataSet ExecuteDataset(string connectionString, string procedureName, params object[] parameterValues)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				DataSet dataSet = new DataSet();
				// The connection is not opened first because Fill opens it itself and closes it
				// again after filling.
				new SqlDataAdapter(CreateCommand(connection, procedureName, parameterValues)).Fill(dataSet);
				return dataSet;
			}
		}

		public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				connection.Open();
				return new SqlCommand(commandText, connection) { CommandType = commandType }.ExecuteNonQuery();
			}
		}

		public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText)
		{
			// The command runs on the transaction's own connection, and this method leaves commit
			// or rollback to the caller.
			return new SqlCommand(commandText, transaction.Connection, transaction) { CommandType = commandType }.ExecuteNonQuery();
		}
	}
}
