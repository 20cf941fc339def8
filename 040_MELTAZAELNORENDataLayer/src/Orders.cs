/*
 * Holds one row of the Orders table in memory and turns it into parameterised SQL commands for
 * that table. Integer ids start at -1, strings start empty and dates start at DateTime.MinValue,
 * and each builder reads those defaults as "not set": it adds a parameter only for fields that
 * were assigned, except PartDelivery, which it always adds. The insert and update builders take
 * both the column names and the placeholders from the parameter names with "@" removed, so every
 * parameter name must match its column name exactly. Selection filters by the GUID alone, else by
 * the OrderID alone, else by every assigned field joined with AND. The commands are returned
 * without a connection, and the caller attaches one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.DataLayer
{
	/// <summary>
	/// One instance describes one order, used as the row to insert or update and as the filter for
	/// BuildSelectCmd.
	/// </summary>
	internal class Orders : IOrders
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Orders() 
		{
			// These defaults are the "unset" markers the builders test for. A freshly built
			// instance therefore adds only PartDelivery to the insert and select commands.
			this.orderNote = String.Empty;
			this.customerLanguage = String.Empty;
			// While OrderID stays negative, BuildUpdateCmd returns null and AddParameters skips
			// the OrderID filter.
			this.orderID = -1;
			this.addressID = -1;
			this.jobID = -1;
			this.fileName = String.Empty;
			this.fileType = String.Empty;
			this.customerOrderRef = String.Empty;
			this.technicianID = -1;
			this.dateRequiered = DateTime.MinValue;
			this.dateSent = DateTime.MinValue;
			this.toolPathDate = DateTime.MinValue;
			this.dateForwarded = DateTime.MinValue;
			this.dateToBeDispached = DateTime.MinValue;
			this.orderCreatedDate = DateTime.MinValue;
			this.dateClosed = DateTime.MinValue;
			this.orderGUID = String.Empty;
			this.partDelivery = false;
		}

		#region variables

		private String orderNote; 
		private String customerLanguage;
		private int orderID;
		private int addressID;
		private int jobID;
		private String fileName;
		private String fileType;
		private String customerOrderRef;
		private int technicianID;
		private DateTime dateRequiered;
		private DateTime dateSent;
		private DateTime toolPathDate;
		private DateTime dateForwarded;
		private DateTime dateToBeDispached;
		private DateTime orderCreatedDate;
		private DateTime dateClosed;
		/// <summary>
		/// Kept as the 32-character "N" form of a Guid (hex digits, no hyphens) rather than as a
		/// Guid, so the builders can test Length == 32 to see whether a GUID was assigned.
		/// </summary>
		private String orderGUID;
		private bool partDelivery;

		#endregion

		#region Properties

		/// <summary>
		/// The OrderID 
		/// </summary>
		public int OrderID 
		{ 
			get
			{
				return this.orderID;
			}
			set
			{
				// Any int is accepted. A negative value counts as unset in BuildUpdateCmd and
				// AddParameters.
				this.orderID = value;
			}
		} 

		/// <summary>
		/// The AddressID 
		/// </summary>
		public int AddressID
		{ 
			get
			{
				return this.addressID;
			}
			set
			{
				this.addressID = value;
			}
		} 

		/// <summary>
		/// The TechnicianID 
		/// </summary>
		public int TechnicianID
		{ 
			get
			{
				return this.technicianID;
			}
			set
			{
				this.technicianID = value;
			}
		} 

		/// <summary>
		/// The DataRequired 
		/// </summary>
		public DateTime DateRequired
		{ 
			get
			{
				return this.dateRequiered;
			}
			set
			{
				// Every date setter passes its value through DBUtilities.CheckDateTimeForNullValue
				// (dates up to MinDate become MinDate) before storing it.
				this.dateRequiered = DBUtilities.CheckDateTimeForNullValue(value);
			}
		} 

		/// <summary>
		/// The DateSent 
		/// </summary>
		public DateTime DateSent
		{ 
			get
			{
				return this.dateSent;
			}
			set
			{
				this.dateSent = DBUtilities.CheckDateTimeForNullValue(value);
			}
		} 

		/// <summary>
		/// The ToolPathDate
		/// </summary>
		public DateTime ToolPathDate
		{ 
			get
			{
				return this.toolPathDate;
			}
			set
			{
				this.toolPathDate = DBUtilities.CheckDateTimeForNullValue(value);
			}
		} 

		/// <summary>
		/// The DateForwarded
		/// </summary>
		public DateTime DateForwarded
		{ 
			get
			{
				return this.dateForwarded;
			}
			set
			{
				this.dateForwarded = DBUtilities.CheckDateTimeForNullValue(value);
			}
		} 

		/// <summary>
		/// The DateToBeDispached
		/// </summary>
		public DateTime DateToBeDispached
		{ 
			get
			{
				return this.dateToBeDispached;
			}
			set
			{
				this.dateToBeDispached = DBUtilities.CheckDateTimeForNullValue(value);
			}
		} 

		/// <summary>
		/// The FileName 
		/// </summary>
		public String FileName
		{ 
			get
			{
				return this.fileName;
			}
			set
			{
				// DBUtilities.CheckStringLength checks each limited string. The limits here (255,
				// 3, 1000, 40) match the sizes the insert and update builders give the matching
				// NVarChar parameters.
				this.fileName = DBUtilities.CheckStringLength("FileName",value,255);
			}
		} 

		/// <summary>
		/// The FileType 
		/// </summary>
		public String FileType
		{ 
			get
			{
				return this.fileType;
			}
			set
			{
				this.fileType = DBUtilities.CheckStringLength("FileType",value,3);
			}
		} 

		/// <summary>
		/// The Order Note
		/// </summary>
		public String OrderNote
		{ 
			get
			{
				return this.orderNote;
			}
			set
			{
				this.orderNote = DBUtilities.CheckStringLength("OrderNote",value,1000);
			}
		} 

		/// <summary>
		/// The OrderGUID
		/// </summary>
		public Guid OrderGUID
		{ 
			get
			{
				// Turning the stored text back into a Guid is left to DBUtilities.ConvertToGUID.
				// The stored text may still be the empty constructor default.
				Guid oGUID = DBUtilities.ConvertToGUID(this.orderGUID);
				return oGUID;
			}
			set
			{
				Guid oGUID = value;
				// The "N" format always gives exactly 32 hex digits, which is the length every
				// builder checks before sending @OrderGUID.
				this.orderGUID = oGUID.ToString("N");
			}
		} 

		/// <summary>
		/// The CustomerOrderRef
		/// </summary>
		public String CustomerOrderRef
		{ 
			get
			{
				return this.customerOrderRef;
			}
			set
			{
				this.customerOrderRef = DBUtilities.CheckStringLength("CustomerOrderRef",value,40);
			}
		} 

		/// <summary>
		/// The JobID
		/// </summary>
		public int JobID
		{ 
			get
			{
				return this.jobID;
			}
			set
			{
				this.jobID = value;
			}
		} 

		/// <summary>
		/// The OrderCreatedDate
		/// </summary>
		public DateTime OrderCreatedDate
		{ 
			get
			{
				return this.orderCreatedDate;
			}
			set
			{
				this.orderCreatedDate = DBUtilities.CheckDateTimeForNullValue(value);
			}
		} 
		
		/// <summary>
		/// The DateClosed
		/// </summary>
		public DateTime DateClosed
		{ 
			get
			{
				return this.dateClosed;
			}
			set
			{
				this.dateClosed = DBUtilities.CheckDateTimeForNullValue(value);
			}
		} 

		/// <summary>
		/// The CustomerLanguage
		/// </summary>
		public String CustomerLanguage
		{
			get
			{
				return this.customerLanguage;
			}
			set
			{
				// Stored without a length check. It must not be null, because every builder reads
				// its Length. The insert and update builders send it as NChar of size 20.
				this.customerLanguage = value;
			}
		}

		/// <summary>
		/// PartDelivery
		/// </summary>
		public bool PartDelivery
		{
			get
			{
				return this.partDelivery;
			}
			set
			{
				// PartDelivery has no unset state, so all three builders send it. A field-based
				// select therefore always filters on PartDelivery as well.
				this.partDelivery = value;
			}
		}

		#endregion

		#region command builders

		/// <summary>
		/// Builds a Insert Command of this order
		/// </summary>
		public SqlCommand BuildInsertCmd()
		{
			string cmd = "INSERT INTO Orders ";
			SqlCommand orderCommand = new SqlCommand();
			SqlParameter param;
			
			// The test is ">= 0", so an id of 0 is written. Only negative ids, such as the -1
			// default, are left out of the column list, so the table supplies whatever it gives
			// omitted columns.
			if (this.addressID >= 0)
			{
				param = new SqlParameter( "@AddressID", SqlDbType.Int);
				param.Value = this.addressID;
				orderCommand.Parameters.Add( param );
			}

			if (this.technicianID >= 0)
			{
				param = new SqlParameter( "@TechnicianID", SqlDbType.Int);
				param.Value = this.technicianID;
				orderCommand.Parameters.Add( param );
			}

			// The date must be strictly later than DBUtilities.MinDate. A date held at MinDate is
			// left out of the insert.
			if (this.dateRequiered > DBUtilities.MinDate)
			{
				param = new SqlParameter( "@DateRequired", SqlDbType.DateTime);
				param.Value = this.dateRequiered;
				orderCommand.Parameters.Add( param );
			}

			if (this.dateSent > DBUtilities.MinDate)
			{
				param = new SqlParameter( "@DateSent", SqlDbType.DateTime);
				param.Value = this.dateSent;
				orderCommand.Parameters.Add( param );
			}

			if (this.toolPathDate > DBUtilities.MinDate)
			{
				param = new SqlParameter("@ToolPathDate", SqlDbType.DateTime);
				param.Value = this.toolPathDate;
				orderCommand.Parameters.Add( param );
			}

			if (this.dateForwarded > DBUtilities.MinDate)
			{
				param = new SqlParameter( "@DateForwarded", SqlDbType.DateTime);
				param.Value = this.dateForwarded;
				orderCommand.Parameters.Add( param );
			}

			if (this.dateToBeDispached > DBUtilities.MinDate)
			{
				param = new SqlParameter( "@DateToBeDispached", SqlDbType.DateTime);
				param.Value = this.dateToBeDispached;
				orderCommand.Parameters.Add( param );
			}

			if (this.orderCreatedDate > DBUtilities.MinDate)
			{
				param = new SqlParameter( "@OrderCreatedDate", SqlDbType.DateTime);
				param.Value = this.orderCreatedDate;
				orderCommand.Parameters.Add( param );
			}

			if (this.dateClosed > DBUtilities.MinDate)
			{
				param = new SqlParameter( "@DateClosed", SqlDbType.DateTime);
				param.Value = this.dateClosed;
				orderCommand.Parameters.Add( param );
			}

			// Empty strings are left out, so a column cannot be set to an empty string through
			// this insert.
			if (this.fileName.Length > 0)
			{
				param = new SqlParameter( "@FileName", SqlDbType.NVarChar,255);
				param.Value = this.fileName;
				orderCommand.Parameters.Add( param );
			}

			if (this.orderNote.Length >0)
			{
				param = new SqlParameter( "@OrderNote", SqlDbType.NVarChar,1000);
				param.Value = this.orderNote;
				orderCommand.Parameters.Add( param );
			}

			if (this.fileType.Length > 0)
			{
				param = new SqlParameter( "@FileType", SqlDbType.NVarChar,3);
				param.Value = this.fileType;
				orderCommand.Parameters.Add( param );
			}

			// The empty default has length 0 and is skipped. Only a value assigned through
			// OrderGUID reaches 32 characters.
			if (this.orderGUID.Length == 32)
			{
				param = new SqlParameter("@OrderGUID", SqlDbType.NVarChar);
				param.Value = this.orderGUID;
				orderCommand.Parameters.Add( param );
			}

			if (this.customerOrderRef.Length > 0)
			{
				param = new SqlParameter( "@CustomerOrderRef", SqlDbType.NVarChar,40);
				param.Value = this.customerOrderRef;
				orderCommand.Parameters.Add( param );
			}

			if (this.customerLanguage.Length > 0)
			{
				param = new SqlParameter( "@CustomerLanguage", SqlDbType.NChar,20);
				param.Value = this.customerLanguage;
				orderCommand.Parameters.Add( param );
			}

			if (this.jobID >= 0 )
			{
				param = new SqlParameter( "@JobID", SqlDbType.Int);
				param.Value = this.jobID;
				orderCommand.Parameters.Add( param );
			}

			// Added without a condition, which also means the column list is never empty.
			param = new SqlParameter( "@PartDelivery", SqlDbType.Bit);
			param.Value = this.partDelivery;
			orderCommand.Parameters.Add( param );

			// Column names and placeholders are built from the same parameter collection in the
			// order the parameters were added, so each column lines up with its value.
			string paramNames = string.Empty;
			string paramVarNames = string.Empty;
			int num = 0;
			foreach(SqlParameter par in orderCommand.Parameters)
			{
				// num only marks the first parameter, so that no comma comes before it.
				if (num == 0)
				{
					paramVarNames += par.ParameterName;
					paramNames += par.ParameterName.Replace("@",string.Empty);
					num++;
				}
				else
				{
					paramVarNames += ", " + par.ParameterName;
					paramNames += ", " + par.ParameterName.Replace("@",string.Empty);
				}
			}

			// With AddressID 7 and nothing else set, the text is "INSERT INTO Orders  (AddressID,
			// PartDelivery) VALUES (@AddressID, @PartDelivery)".
			orderCommand.CommandText = (cmd + " (" + paramNames + ") VALUES (" + paramVarNames +")");
			orderCommand.CommandType = CommandType.Text;

			return orderCommand;
		}

		/// <summary>
		/// Builds an update command for this order
		/// </summary>
		public SqlCommand BuildUpdateCmd()
		{
			string cmd = "UPDATE orders SET ";
			SqlCommand orderCommand = new SqlCommand();
			// Without a non-negative OrderID there is no row to target. The method then returns
			// null, so callers must check the result before running it.
			if (this.OrderID >= 0)
			{
				SqlParameter param;
			
				// The same presence rules as the insert apply. Fields left unset stay out of the
				// SET list, so their stored values are kept rather than cleared.
				if (this.addressID >= 0)
				{
					param = new SqlParameter( "@AddressID", SqlDbType.Int);
					param.Value = this.addressID;
					orderCommand.Parameters.Add( param );
				}

				if (this.technicianID >= 0)
				{
					param = new SqlParameter( "@TechnicianID", SqlDbType.Int);
					param.Value = this.technicianID;
					orderCommand.Parameters.Add( param );
				}

				if (this.dateRequiered > DBUtilities.MinDate)
				{
					param = new SqlParameter( "@DateRequired", SqlDbType.DateTime);
					param.Value = this.dateRequiered;
					orderCommand.Parameters.Add( param );
				}

				if (this.dateSent > DBUtilities.MinDate)
				{
					param = new SqlParameter( "@DateSent", SqlDbType.DateTime);
					param.Value = this.dateSent;
					orderCommand.Parameters.Add( param );
				}

				if (this.toolPathDate > DBUtilities.MinDate)
				{
					param = new SqlParameter("@ToolPathDate", SqlDbType.DateTime);
					param.Value = this.toolPathDate;
					orderCommand.Parameters.Add( param );
				}

				if (this.dateForwarded > DBUtilities.MinDate)
				{
					param = new SqlParameter( "@DateForwarded", SqlDbType.DateTime);
					param.Value = this.dateForwarded;
					orderCommand.Parameters.Add( param );
				}

				if (this.dateToBeDispached > DBUtilities.MinDate)
				{
					param = new SqlParameter( "@DateToBeDispached", SqlDbType.DateTime);
					param.Value = this.dateToBeDispached;
					orderCommand.Parameters.Add( param );
				}

				if (this.orderCreatedDate > DBUtilities.MinDate)
				{
					param = new SqlParameter( "@OrderCreatedDate", SqlDbType.DateTime);
					param.Value = this.orderCreatedDate;
					orderCommand.Parameters.Add( param );
				}

				if (this.dateClosed >= DBUtilities.MinDate)
			{
				param = new SqlParameter( "@DateClosed", SqlDbType.DateTime);
				param.Value = this.dateClosed;
				orderCommand.Parameters.Add( param );
			}

				if (this.fileName.Length > 0)
				{
					param = new SqlParameter( "@FileName", SqlDbType.NVarChar,255);
					param.Value = this.fileName;
					orderCommand.Parameters.Add( param );
				}

				if (this.orderNote.Length >0)
				{
					param = new SqlParameter( "@OrderNote", SqlDbType.NVarChar,1000);
					param.Value = this.orderNote;
					orderCommand.Parameters.Add( param );
				}

				if (this.fileType.Length > 0)
				{
					param = new SqlParameter( "@FileType", SqlDbType.NVarChar,3);
					param.Value = this.fileType;
					orderCommand.Parameters.Add( param );
				}

				if (this.orderGUID.Length == 32)
				{
					param = new SqlParameter("@OrderGUID", SqlDbType.NVarChar);
					param.Value = this.orderGUID;
					orderCommand.Parameters.Add( param );
				}

				if (this.customerOrderRef.Length > 0)
				{
					param = new SqlParameter( "@CustomerOrderRef", SqlDbType.NVarChar,40);
					param.Value = this.customerOrderRef;
					orderCommand.Parameters.Add( param );
				}

				if (this.customerLanguage.Length > 0)
				{
					param = new SqlParameter( "@CustomerLanguage", SqlDbType.NChar,20);
					param.Value = this.customerLanguage;
					orderCommand.Parameters.Add( param );
				}

				if (this.jobID >= 0 )
				{
					param = new SqlParameter( "@JobID", SqlDbType.Int);
					param.Value = this.jobID;
					orderCommand.Parameters.Add( param );
				}

				// PartDelivery is always in the SET list, so the list is never empty. Every update
				// also overwrites the stored PartDelivery with this instance's value, which is
				// false unless it was assigned.
				param = new SqlParameter( "@PartDelivery", SqlDbType.Bit);
				param.Value = this.partDelivery;
				orderCommand.Parameters.Add( param );

				int num = 0;

				// Each parameter becomes "Column=@Column", and the pieces are joined with commas.
				// For example, a JobID parameter adds "JobID=@JobID".
				foreach(SqlParameter par in orderCommand.Parameters)
				{
					if (num == 0)
					{
						cmd += par.ParameterName.Replace("@",string.Empty) + "=" + par.ParameterName;
						num++;
					}
					else
					{
						cmd += ", " + par.ParameterName.Replace("@",string.Empty) + "=" + par.ParameterName;
					}
				}
				
				// @OrderID is added only after the SET loop, so it appears in the WHERE clause
				// alone. Adding it earlier would also put "OrderID=@OrderID" into the SET list.
				cmd += " WHERE OrderID=@OrderID";
				SqlParameter orderIDPar = orderCommand.Parameters.Add("@OrderID", SqlDbType.Int);
				orderIDPar.Value = this.orderID;
				orderCommand.CommandText = cmd;
				orderCommand.CommandType = CommandType.Text;
				return orderCommand;
			}
			return null;
		}

		/// <summary>
		/// Builds a select command based on the parameters set to this instance
		/// </summary>
		public SqlCommand BuildSelectCmd()
		{
			// The equality tests come from AddParameters and are joined with AND.
			string cmd = "SELECT * FROM Orders WHERE ";
			SqlCommand orderCommand = new SqlCommand();
			// AddParameters always adds at least one parameter (the GUID, the OrderID or
			// PartDelivery), so the text never ends in a bare WHERE.
			AddParameters(orderCommand);
			int num = 0;

			foreach (SqlParameter par in orderCommand.Parameters) 
			{
				if (num == 0)
				{
					// With OrderID 12 assigned and no GUID, the text is "SELECT * FROM Orders
					// WHERE OrderID=@OrderID".
					cmd += par.ParameterName.Replace("@",string.Empty) + "=" + par.ParameterName;
					num++;
				}
				else
				{
					cmd += " AND " + par.ParameterName.Replace("@",string.Empty) + "=" + par.ParameterName;
				}
			}

			orderCommand.CommandText = cmd;
			orderCommand.CommandType = CommandType.Text;
			return orderCommand;
		}
		#endregion

		#region utils

		/// <summary>
		/// Fills cmd with the filter parameters for BuildSelectCmd, in this order of precedence: a
		/// 32-character GUID alone, otherwise a non-negative OrderID alone, otherwise every
		/// assigned field.
		/// </summary>
		private void AddParameters( SqlCommand cmd)
		{
			SqlParameter param;
            // The GUID wins even when OrderID is also set. The early return keeps every other
            // field out of the filter.
            if (this.orderGUID.Length == 32)
            {
                param = new SqlParameter("@OrderGUID", SqlDbType.NVarChar);
                param.Value = this.orderGUID;
                cmd.Parameters.Add(param);
                return;
            }

            // Reached only when no GUID is set. Here the OrderID is the whole filter and the other
            // fields are ignored.
            if (this.orderID >= 0)
            {
                param = new SqlParameter("@OrderID", SqlDbType.Int);
                param.Value = this.orderID;
                cmd.Parameters.Add(param);
                return;
            }

            // Reached only when neither the GUID nor the OrderID is set. From here on each
            // assigned field adds one more AND condition.
            if (this.AddressID >= 0)
            {
                param = new SqlParameter("@AddressID", SqlDbType.Int);
                param.Value = this.AddressID;
                cmd.Parameters.Add(param);
            }

            if (this.technicianID >= 0)
            {
                param = new SqlParameter("@TechnicianID", SqlDbType.Int);
                param.Value = this.technicianID;
                cmd.Parameters.Add(param);
            }
            
            // A date filter is added only when the date is later than DateTime.MinValue, the
            // constructor default.
            if (this.dateRequiered > DateTime.MinValue)
            {
                param = new SqlParameter("@DateRequired", SqlDbType.DateTime);
                param.Value = this.dateRequiered;
                cmd.Parameters.Add(param);
            }

            if (this.dateSent > DateTime.MinValue)
            {
                param = new SqlParameter("@DateSent", SqlDbType.DateTime);
                param.Value = this.dateSent;
                cmd.Parameters.Add(param);
            }

            if (this.toolPathDate > DateTime.MinValue)
            {
                param = new SqlParameter("@ToolPathDate", SqlDbType.DateTime);
                param.Value = this.toolPathDate;
                cmd.Parameters.Add(param);
            }

            if (this.dateForwarded > DateTime.MinValue)
            {
                param = new SqlParameter("@DateForwarded", SqlDbType.DateTime);
                param.Value = this.dateForwarded;
                cmd.Parameters.Add(param);
            }

            if (this.dateToBeDispached > DateTime.MinValue)
            {
                param = new SqlParameter("@DateToBeDispached", SqlDbType.DateTime);
                param.Value = this.dateToBeDispached;
                cmd.Parameters.Add(param);
            }

            if (this.orderCreatedDate > DateTime.MinValue)
            {
                param = new SqlParameter("@OrderCreatedDate", SqlDbType.DateTime);
                param.Value = this.orderCreatedDate;
                cmd.Parameters.Add(param);
            }

            if (this.dateClosed > DateTime.MinValue)
            {
                param = new SqlParameter("@DateClosed", SqlDbType.DateTime);
                param.Value = this.dateClosed;
                cmd.Parameters.Add(param);
            }

            if (this.fileName.Length > 0)
            {
                param = new SqlParameter("@FileName", SqlDbType.NVarChar);
                param.Value = this.fileName;
                cmd.Parameters.Add(param);
            }

            if (this.orderNote.Length > 0)
            {
                param = new SqlParameter("@OrderNote", SqlDbType.NVarChar);
                param.Value = this.orderNote;
                cmd.Parameters.Add(param);
            }

            if (this.fileType.Length > 0)
            {
                param = new SqlParameter("@FileType", SqlDbType.NVarChar);
                param.Value = this.fileType;
                cmd.Parameters.Add(param);
            }

            if (this.customerOrderRef.Length > 0)
            {
                param = new SqlParameter("@CustomerOrderRef", SqlDbType.NVarChar);
                param.Value = this.customerOrderRef;
                cmd.Parameters.Add(param);
            }

            if (this.jobID >= 0)
            {
                param = new SqlParameter("@JobID", SqlDbType.Int);
                param.Value = this.jobID;
                cmd.Parameters.Add(param);
            }

            // Always part of the field-based filter. A search by, say, AddressID matches only rows
            // whose PartDelivery equals this instance's value.
            param = new SqlParameter("@PartDelivery", SqlDbType.Bit);
            param.Value = this.partDelivery;
            cmd.Parameters.Add(param);

            if (this.customerLanguage.Length > 0)
            {
                param = new SqlParameter("@CustomerLanguage", SqlDbType.NChar);
                param.Value = this.customerLanguage;
                cmd.Parameters.Add(param);
            }	
        }
		#endregion
	}
}
