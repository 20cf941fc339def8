namespace MELTAZA.ELNOREN.Data
{
	using System.Collections;

	/// <summary>
	/// OBDQuery makes queries for the DataAdapter
    /// Example: SELECT Pas_huvud.* FROM Pas_huvud INNER JOIN Pas_avbetalning ON Pas_huvud.PasNr = Pas_avbetalning.PasNr WHERE ((Pas_avbetalning.Populär_Namn = 'a+'));
	/// </summary>
	public class OBDAQuery
	{
        public enum JoinType { left, right, inner, nothing };
        public enum SortDirection { ascending, descending };
        public enum SearchCondition { and, or, nothing } ;
        public enum WhereOperator { equal, notEqual, greater, smaller, like, nothing };
 
		/// <summary>
		/// These arrays are indexed by casting the enums to int, so their order must match the enum
		/// members. For example, WhereOperator.like is 4 and maps to "LIKE". A new enum member
		/// needs its string at the same position.
		/// </summary>
		private string[] searchList	= new string[]{"AND", "OR", ""};
		private string[] opListJet	= new string[]{"=", "<>", ">", "<", "LIKE", ""};
		private string[] opListSql	= new string[]{"=", "!=", ">", "<", "LIKE", ""};
		private string[] joinTypeList = new string[]{"LEFT JOIN", "RIGHT JOIN", "INNER JOIN", ""};

		private ArrayList		fieldList;
		private ArrayList		whereList;
		private string			joinList;
		private string			orderByList;
		private string			sql;

		public OBDAQuery()
		{
			this.fieldList		= new ArrayList();
			this.whereList		= new ArrayList();
			this.joinList		= string.Empty;
			this.orderByList	= string.Empty;
			this.sql			= string.Empty;
		}

		public void AddField(string table, string field)
		{
            this.fieldList.Add(new string[] { table, field });
		}

		/// <summary>
		/// Adds one class of statements to the query. Add more objects when you need for example EQUAL and Greater
		/// than. First add the first object: obj = AddWhere(...). Next use that object to add a new expression:
		/// obj = AddWhere(..., obj).
		/// </summary>
		/// <param name="expr1"></param>
		/// <param name="op"></param>
		/// <param name="expr2"></param>
		/// <param name="cond"></param>
		/// <param name="whereObj"></param>
		/// <returns></returns>
		public object AddWhere(string expr1, WhereOperator op, string expr2, SearchCondition cond, object whereObj)
		{
			// A non-null whereObj must be a value returned by an earlier AddWhere; the cast throws
			// otherwise. A chained condition is attached to the head and not put in whereList. The
			// head is returned, so later chains attach to the same group.
			WhereCondition wc = null;

			if(whereObj != null)
			{
				wc = (WhereCondition) whereObj;
				WhereCondition tmp = new WhereCondition();
				tmp.Expression1= expr1;
				tmp.Expression2= expr2;
				tmp.Op         = op;
				tmp.Cond       = cond;
				wc.AddObject   = tmp;
			}
			else
			{
				wc = new WhereCondition();
				wc.Expression1 = expr1;
				wc.Expression2 = expr2;
				wc.Op          = op;
				wc.Cond        = cond;
				this.whereList.Add(wc);
			}

            return wc;
		}

		/// <summary>
		/// Adds one table that should be included in the result
		/// Example: table1 = Pas_huvud field1 = PasNr table2 = Pas_leverantor field2 = Lev_Kod
		/// The query will look like: SELECT Pas_huvud.* FROM Pas_huvud INNER JOIN Pas_leverantor
		/// ON Pas_huvud.PasNr = Pas_Leverantor.Lev_Kod WHERE (Pas_huvud.PasNr ='1006')
		/// </summary>
		/// <param name="table1"></param>
		/// <param name="field1"></param>
		/// <param name="table2"></param>
		/// <param name="field2"></param>
		/// <param name="join"></param>
		public void AddFrom( string table1, string field1,
							 string table2, string field2,
							 JoinType join )
		{
			this.joinList = JoinedTable(table1, field1, 
				table2,field2, join, this.joinList);
		}

        public void AddFrom(string table)
        {
            // This replaces any join built so far and is used unbracketed.
            this.joinList = table;
        }

		/// <summary>
		/// OrderBy. Example myRows are sorted in "FIELD1"-"ASC", "FIELD2"-"DES"-order.
		/// Direction handles if the values are sorted ascending or descending.
		/// </summary>
		/// <param name="field"></param>
		/// <param name="direction"></param>
		public void AddOrderBy(string field, SortDirection direction)
		{
			string dir;
			if (direction == SortDirection.ascending) 
			{
				dir = "ASC";
			}
			else 
			{
				dir = "DESC";
			}

			if (this.orderByList.Length > 0)
			{
                // The result looks like "FIELD1 ASC, FIELD2 DESC". Any direction other than
                // ascending gives DESC.
                this.orderByList = this.orderByList + ", " + field + " " + dir;
			}
			else 
			{
                this.orderByList = field + " " + dir;
			}
		}	

		public string BuildSqlQuery(string databaseType)
		{
			// bind all fields to be included in the resulting query
			foreach(string[] fSplit in this.fieldList)
			{
				if (sql.Length == 0)
				{
					// "*" stays unbracketed: ("Pas_huvud", "*") becomes "[Pas_huvud].*" and
					// ("Pas_huvud", "PasNr") becomes "[Pas_huvud].[PasNr]".
					if (fSplit[1] == "*")
						this.sql = "[" + fSplit[0] + "]." + fSplit[1];
					else
						this.sql = "[" + fSplit[0] + "].[" + fSplit[1] + "]";
				}
				else
				{
					if (fSplit[1] == "*")
						this.sql = this.sql + ", [" + fSplit[0] + "]." + fSplit[1];
					else
						this.sql = this.sql + ", [" + fSplit[0] + "].[" + fSplit[1] + "]";
				}
			}

			this.sql = "SELECT " + this.sql + 
						this.BuildFrom() +
						this.BuildWhere() +
						this.BuildOrderBy();

			return this.sql;
		}
		
		/// <summary>
		/// FROM
		/// </summary>
		/// <returns></returns>
		private string BuildFrom()
		{
			return " FROM " + this.joinList;
		}

		/// <summary>
		/// ORDER BY
		/// </summary>
		/// <returns></returns>
		private string BuildOrderBy()
		{
			if(this.orderByList.Length > 0)
			{
				return " ORDER BY " + this.orderByList;
			}
			else
			{
				return "";
			}
		}

		private string JoinedTable(string table1, string field1,
									string table2, string field2,
									JoinType join, string joinList)
		{
			string res = string.Empty;
			if (joinList.Length == 0)
			{
				res = "([" + 
					table2 + "] " + 
					joinTypeList[(int) join] + " [" +
					table1 + "] ON [" + 
					table2 + "].[" +
					field2 + 
					"]  = [" +
					table1 + "].[" +
					field1 + "])";
			}
			else
			{
				res = "([" + 
					table2 + "] " + 
					joinTypeList[(int) join] + " " +
					joinList + " ON [" + 
					table2 + "].[" +
					field2 + 
					"]  = [" +
					table1 + "].[" +
					field1 + "])";
			}

			return res;
		}

		private string BuildWhere()
		{
			string res = string.Empty;

			if (whereList.Count > 0)
			{
				foreach (WhereCondition expr in this.whereList)
				{
					if (res.Length == 0)
					{
						// Both expressions are inserted exactly as given. A string literal must
						// bring its own quotes, for example "'1006'".
						res = "((" +
							expr.Expression1 + 
							" " + opListJet[(int) expr.Op] + " " +
							expr.Expression2 + ") ";
					}
					else
					{
						// From the second head on, Cond is the connector to the previous group.
						// The Cond of the first head is never used.
						res = res + ") " + 
							searchList[(int) expr.Cond] +
							" ((" + expr.Expression1 +
							" " + opListJet[(int) expr.Op] +
							" " + expr.Expression2 + ") ";	
					}

					// These are the conditions that were chained onto this head through AddWhere.
					// Each one's own Cond is the connector placed before it.
					foreach (WhereCondition w in expr)
					{
						res = res + " " +
							searchList[(int) w.Cond] +
							" (" +
							w.Expression1 + 
							" " + opListJet[(int) w.Op] + 
							" " + w.Expression2 + ") ";
					}
				}
				// With conditions a = 1 and then b = 2 joined by OR, this gives " WHERE (((a = 1)
				// ) OR ((b = 2) ))". Chained conditions go inside the group of their head as " AND
				// (x > 3) ".
				res = " WHERE (" + res + "))";
			}

			return res;
		}

        public override string ToString()
        {
            // This returns the text of the last BuildSqlQuery call, or an empty string before the
            // first one.
            return this.sql;
        }
	}
}
