/*
 * Reads and writes a tool and material database through OLE DB. A singleton, built on a path
 * beside the executable, opens a new connection in each method, fills DataSets and maps the rows
 * into Tool, Material, ToolTask, LaserValidator and ToolMaterialMachine objects. Initilalize must
 * run first: it sets the connection string, builds the joined view query used by the view methods
 * and GetToolInstances, hooks the material-added handler and loads the tool list. The Get...Table
 * methods keep their editable tables in fields so that Update can write changes back later.
 * Toolset counts are cached in static lists that IniToolsetLists loads once and the static
 * InToolset methods search.
 */
using System;
using System.Data.OleDb;
using System.Data.Common;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using System.Text;

namespace GALDELIO.Core.ToolLibrary.Deprecated
{
	internal class ToolDBHandler
	{
		#region Fields...
		/// <summary>
		/// Column names in ToolProperties. They match the string literals used by the readers
		/// below, so renaming a database column means changing both places.
		/// </summary>
		internal const string FeedSpeed_mm_s = "FeedSpeed_mm_s";
		internal const string HeadDownTime_ms = "HeadDownTime_ms";
		internal const string RotationSpeed_rpm = "RotationSpeed_rpm";
		internal const string MaxLifeCycle_mm = "MaxLifeCycle_mm";
		internal const string MaxLifeCycle = "MaxLifeCycle";
		internal const string Max_Penetration_depth_2_5D_mm = "Max_Penetration_depth_2_5D_mm";
		internal const string Z_Speed_mm_s = "Z_Speed_mm_s";
		internal const string Z_Penetration_Offset_mm = "Z_Penetration_Offset_mm";

		/// <summary>
		/// Column names of the laser validator table as read by GetLaserValidators. IsValid is also
		/// the flag column that Update and AddMaterialToPritalioDefaults write in ToolProperties.
		/// </summary>
		internal const string IsValid = "IsValid";
		internal const string Property = "Property";
		internal const string Minimum = "Minimum";
		internal const string Maximum = "Maximum";
		internal const string Default_Val = "Default_Val";
		internal const string Minimum_Active = "Minimum_Active";
		internal const string Maximum_Active = "Maximum_Active";
		internal const string Default_Active = "Default_Active";

		/// <summary>
		/// AddMaterial invokes this after its insert. Initilalize subscribes MaterialAddedHandler,
		/// so if any subscriber throws, AddMaterial deletes the new row again.
		/// </summary>
		private DelegateMaterialAdded m_MaterialAdded;

		/// <summary>
		/// Only Initilalize sets this, and OpenDB reads it, so every database method depends on
		/// Initilalize having run.
		/// </summary>
		private string m_ConnectionString;

		/// <summary>
		/// Cache of the last GetMaterials result. GetMaterials overwrites it on every call,
		/// including with null when the read fails.
		/// </summary>
		private List<Material> m_Materials;

		/// <summary>
		/// Joined SELECT built in Initilalize. GetToolsMatrialsView runs it unchanged, and
		/// GetToolInstances appends an AND ... IN filter to its WHERE clause.
		/// </summary>
		private string m_ToolsMaterialView;

		private string m_DBPath;

		/// <summary>
		/// Tool list loaded by RetriveData. It is null if the database could not be opened or any
		/// row could not be mapped.
		/// </summary>
		private List<Tool> m_Tools;

		/// <summary>
		/// The Get...Table methods hand out these adapters and keep them here, and Update writes
		/// back each one that is not null.
		/// </summary>
		private DataTableAdapter m_PritalioToolsDataTblAd;

		private DataTableAdapter m_MaterialsDataTblAd;

		private DataTableAdapter m_PritaliosDefaultsDataTblAd;

		/// <summary>
		/// Holds the view result. Update never saves it directly; instead it copies the view's
		/// modified rows into ToolProperties.
		/// </summary>
		private DataTableAdapter m_ToolsMaterialViewDataTblAd;

		/// <summary>
		/// Created during type initialization. The executable's folder comes from
		/// Path.GetDirectoryName without a trailing separator, so ToolsProperties.ToolsDatabasePath
		/// is expected to begin with one.
		/// </summary>
		private static readonly ToolDBHandler instance = new ToolDBHandler(Path.GetDirectoryName(Application.ExecutablePath) + ToolsProperties.ToolsDatabasePath);

		/// <summary>
		/// Tool counts per class ID for the main toolset, read from the Toolset table. The field
		/// stays null until IniToolsetLists succeeds.
		/// </summary>
		private static List<sToolCount> myToolsetList;

		/// <summary>
		/// Counts from the RF columns of the same Toolset rows, kept index-aligned with
		/// myToolsetList.
		/// </summary>
		private static List<sToolCount> myRFToolsetList;
		#endregion

		#region Properties...
		/// <summary>
		/// Rereads the Materials table on every get, so each access opens a connection, and the
		/// result also replaces the cache.
		/// </summary>
		public List<Material> CurrentMaterials
		{
			get
			{
				m_Materials = GetMaterials();
				return m_Materials;
			}
		}

		/// <summary>
		/// Reads from the database only while the cache is null, so after a failed read that left
		/// null, each access tries again.
		/// </summary>
		public List<Material> Materials
		{
			get
			{
				if (m_Materials == null)
				{
					return CurrentMaterials;
				}
				return m_Materials;
			}
		}

		/// <summary>
		/// Returns the cache without loading. It is null until a materials read has run.
		/// </summary>
		public List<Material> AvailableMaterials
		{
			get
			{
				return m_Materials;
			}
		}

		/// <summary>
		/// Filled by Initilalize and null before that.
		/// </summary>
		public List<Tool> PritalioTools
		{
			get
			{
				return m_Tools;
			}
		}

		/// <summary>
		/// All callers share this one object, and therefore its cached lists and adapters.
		/// </summary>
		public static ToolDBHandler Instance
		{
			get
			{
				return instance;
			}
		}
		#endregion

		#region Constructor...
		/// <summary>
		/// Only stores the path; nothing is opened until Initilalize runs.
		/// </summary>
		private ToolDBHandler(string theDBPath)
		{
			m_DBPath = theDBPath;		// In the future versions of the software two path entries can be applied. One for the default database "tools.a3db" 
										// and one specified by the user. For now no special coding on the database path is needed.
		}
		#endregion

		#region Methods...
		/// <summary>
		/// Call this before any other instance method. The connection string must be set before
		/// RetriveData, because RetriveData opens the database through OpenDB.
		/// </summary>
		public void Initilalize()
		{
			// Joins each parameter row with its tool and its material, plus the Validator rows
			// whose Property is MaxLifeCycle_mm, which supply the IsValid column. The query ends
			// in a WHERE clause that keeps rows whose material has Available set to FALSE.
			m_ToolsMaterialView = "SELECT t.IconID, t.Name, t.Diameter_mm, tp.MaterialGUID, m.Machinery, tp.HeadDownTime_ms, tp.Max_Penetration_depth_2_5D_mm, " +
								  "	tp.Z_Penetration_Offset_mm, tp.FeedSpeed_mm_s, tp.RotationSpeed_rpm, tp.Z_Speed_mm_s, tp.MaxLifeCycle_mm, v.IsValid  " +
								  "FROM  (((ToolParameters tp INNER JOIN Tools t ON t.ClassID = tp.ToolClassID) " +
								  "INNER JOIN Materials m ON tp.MaterialGUID = m.GUID) " +
								  "INNER JOIN Validator v ON v.Property = 'MaxLifeCycle_mm')  " +
								  " WHERE m.Available = FALSE  ";

			// Clears the read-only attribute so the provider can open the file for writing. A
			// failure here is shown to the user but does not stop initialization.
			try
			{
				FileInfo toDBInfo = new FileInfo(m_DBPath);
				if (toDBInfo.Exists && toDBInfo.IsReadOnly)
				{
					toDBInfo.IsReadOnly = false;
				}
			}
			catch (Exception ex)
			{
				CProMessageBox.ShowException(ex);
			}

			// Jet 4.0 OLE DB provider, which opens Access-format database files.
			m_ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + m_DBPath + ";Persist Security Info=False";
			// Because the handler is subscribed here, AddMaterial creates default parameter rows
			// only after Initilalize has run.
			m_MaterialAdded += MaterialAddedHandler;
			RetriveData();
		}

		/// <summary>
		/// Returns an opened connection, or null after showing the error. The caller owns the
		/// connection and closes it in its finally block.
		/// </summary>
		private OleDbConnection OpenDB()
		{
			// Connect to database.
			OleDbConnection oleDBConnection = new OleDbConnection(m_ConnectionString);
			try
			{
				oleDBConnection.Open();
			}
			catch (Exception ex)
			{
				CProMessageBox.ShowException(ex);
				oleDBConnection = null;
			}
			return oleDBConnection;
		}

		/// <summary>
		/// Refreshes only the tool list; the material properties load materials on demand.
		/// </summary>
		private void RetriveData()
		{
			m_Tools = GetPritalioTools();
		}

		/// <summary>
		/// Method gets the tools from the Tools table of the database.
		/// </summary>
		/// <returns>List containing objects of the class Tool.</returns>
		private List<Tool> GetPritalioTools()
		{
			// Returns null both when the connection fails and when any row cannot be mapped, so
			// one bad row discards the whole list.
			OleDbConnection oleDBConnection = OpenDB();
			if (oleDBConnection == null)
			{
				return null;
			}

			List<Tool> retVal = new List<Tool>();
			try
			{
				string selectCommand = "SELECT * FROM Tools";

				DataSet ds = new DataSet();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
				dataAdapter.SelectCommand = new OleDbCommand(selectCommand, oleDBConnection);
				new OleDbCommandBuilder(dataAdapter);
				dataAdapter.Fill(ds);

				DataTable dataTable = ds.Tables[0];
				// A Tools table without the ToolShapeAngle column is treated as the older schema.
				// In that schema the overlap, adjustment and shape columns are absent and get 0 or
				// ToolShapeType.None.
				bool oldToolsTable = !dataTable.Columns.Contains("ToolShapeAngle");
				foreach (DataRow dataRow in dataTable.Rows)
				{
					Tool t = new Tool(string.Empty, false);
					// A new GUID is made on each load, so the same tool gets a different UniqueID
					// every time GetPritalioTools runs.
					t.UniqueID = Guid.NewGuid().ToString();
					t.ClassID = (string)dataRow["ClassID"];
					// The direct unboxing casts need exact column types, for example Double for
					// the *_mm columns. A DBNull or another numeric type throws and ends in the
					// catch.
					t.Type = (ToolType)dataRow["Type"];
					t.Diameter_mm = (double)dataRow["Diameter_mm"];
					t.DiameterMax_mm = (double)dataRow["DiameterMax_mm"];
					t.DiameterMin_mm = (double)dataRow["DiameterMin_mm"];
					t.DiameterStep_mm = (double)dataRow["DiameterStep_mm"];
					if (oldToolsTable)
					{
						t.Overlap_mm = 0d;
						t.ThresholdLifeCycle_AdjustmentIncrease = 0d;
						t.AdjustmentIncrease_Step = 0d;
						t.ToolShapeAngle = ToolShapeType.None;
					}
					else
					{
						t.Overlap_mm = (double)dataRow["Overlap_mm"];
						t.ThresholdLifeCycle_AdjustmentIncrease = (double)dataRow["ThresholdLifeCycle_AdjustmentIncr"];
						t.AdjustmentIncrease_Step = (double)dataRow["AdjustmentIncrease_Step"];
						t.ToolShapeAngle = (ToolShapeType)dataRow["ToolShapeAngle"];
					}
					t.FluteLength_mm = (double)dataRow["FluteLength_mm"];
					t.ToolLength_mm = (double)dataRow["ToolLength_mm"];
					// The stored integer is an ARGB value, so opaque colors, whose alpha byte is
					// 0xFF, are stored as negative numbers.
					t.Color = Color.FromArgb((int)dataRow["Color"]);
					t.Description = (string)dataRow["Description"];
					t.IConID = (string)dataRow["IconID"];
					t.Name = (string)dataRow["Name"];
					// Appends the diameter to the display name: Name "Mill" with Diameter_mm 2.5
					// becomes "Mill D2.5 mm". The number is formatted with the current culture.
					t.Name = t.Name + " D" + t.Diameter_mm.ToString() + " mm";
					retVal.Add(t);
				}
			}
			catch (Exception ex)
			{
				CProMessageBox.ShowException(ex);
				retVal = null;
			}
			finally
			{
				oleDBConnection.Close();
			}

			return retVal;
		}

		/// <summary>
		/// Splits on ';' and converts each piece using the current culture. An empty input or an
		/// empty piece, as in "1;;2", throws FormatException.
		/// </summary>
		private double[] CSVToDoubles(string theCSV)
		{
			string[] values = theCSV.Split(';');
			return values.Select(c => Convert.ToDouble(c)).ToArray();
		}

		/// <summary>
		/// Method gets the materials from the Material table of the database.
		/// </summary>
		/// <returns>List containing objects of the class MAterialType.</returns>
		public List<Material> GetMaterials()
		{
			// Rows are read in ID order. On any failure both the result and the cache become null.
			OleDbConnection oleDBConnection = OpenDB();
			if (oleDBConnection == null)
			{
				return null;
			}

			List<Material> retVal = new List<Material>();
			try
			{
				string selectCommand = "SELECT * FROM Materials ORDER BY ID";

				DataSet ds = new DataSet();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
				dataAdapter.SelectCommand = new OleDbCommand(selectCommand, oleDBConnection);
				new OleDbCommandBuilder(dataAdapter);
				dataAdapter.Fill(ds);

				DataTable dataTable = ds.Tables[0];
				foreach (DataRow dataRow in dataTable.Rows)
				{
					Material t = new Material();
					// Columns are looked up through ToolPropertyNames, so those names must match
					// the Materials table.
					t.GUID = (string)dataRow[ToolPropertyNames.SQLGuid];
					t.Name = (string)dataRow[ToolPropertyNames.SQLMaterialname];
					t.Available = (bool)dataRow[ToolPropertyNames.SQLAvailable];
					retVal.Add(t);
				}
			}
			catch (Exception ex)
			{
				CProMessageBox.ShowException(ex);
				retVal = null;
			}
			finally
			{
				oleDBConnection.Close();
			}

			// Stored even when null, so the Materials property reads again on its next access.
			m_Materials = retVal;
			return retVal;
		}

		/// <summary>
		/// Method gets the default ToolTask paremeters from the database.
		/// </summary>
		/// <returns>List of ToolTaskProperties objects.</returns>
		public List<ToolTask> GetDefaultToolTasks()
		{
			// Unlike the tool and material readers, this method throws instead of returning null.
			// sValidation collects a message, and it is thrown only after the connection has been
			// closed.
			string sValidation = string.Empty;
			List<ToolTask> retVal = new List<ToolTask>();
			// Connect to database.
			OleDbConnection oleDBConnection = OpenDB();
			if (oleDBConnection == null)
			{
				throw new Exception("Can not connect to database.");
			}
			try
			{
				// Get ToolProperties
				string selectCommand = "SELECT * FROM ToolProperties WHERE IsValid = true ORDER BY Type";

				DataSet ds = new DataSet();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
				dataAdapter.SelectCommand = new OleDbCommand(selectCommand, oleDBConnection);
				new OleDbCommandBuilder(dataAdapter);
				dataAdapter.Fill(ds);

				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					// Chooses the life-cycle column. If the table has no MaxLifeCycle column, the
					// int MaxLifeCycle_mm column is read; otherwise the double MaxLifeCycle column
					// is read.
					bool none2_5D = !ds.Tables[0].Columns.Contains("MaxLifeCycle");
					for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
					{
						DataRow r = (ds.Tables[0].Rows[i]);
						ToolTask toolTaskProperties = new ToolTask();
						toolTaskProperties.ToolClassId = (string)r["ToolClassId"];
						toolTaskProperties.GUID = (string)r["GUID"];
						// WorkingMode is read through its text form and parsed as a 16-bit number,
						// so a stored 2 or "2" both become (WorkingMode)2.
						int iWorkingMode = System.Convert.ToInt16(r["WorkingMode"].ToString());
						toolTaskProperties.WorkingMode = (WorkingMode)iWorkingMode;
						toolTaskProperties.FeedSpeed_mm_s = (double)r["FeedSpeed_mm_s"];
						toolTaskProperties.HeadDownTime_ms = (double)r["HeadDownTime_ms"];
						toolTaskProperties.RotationSpeed_rpm = (int)r["RotationSpeed_rpm"];
						toolTaskProperties.MaxPenetrationDepth2_5D_mm = (double)r["Max_Penetration_depth_2_5D_mm"];
						toolTaskProperties.ZSpeed_mm_s = (double)r["Z_Speed_mm_s"];
						toolTaskProperties.ZPenetrationOffset_mm = (double)r["Z_Penetration_Offset_mm"];
						// SpindleType is stored as text holding an integer: "1" maps to
						// (SpindleType)1. Non-numeric text throws FormatException.
						int sprintType = System.Convert.ToInt32((string)(r["SpindleType"]));
						toolTaskProperties.SpindleType = (SpindleType)sprintType;

						if (none2_5D)
						{
							toolTaskProperties.MaxLifeCycle_mm = (int)r["MaxLifeCycle_mm"];
						}
						else
						{
							toolTaskProperties.MaxLifeCycle_mm = (double)r["MaxLifeCycle"];
						}
						// A false flag does not skip the row. It sets the message that makes the
						// method throw after the loop, and the list is discarded.
						bool isValid = (bool)r["IsValid"];
						if (!isValid)
						{
							sValidation = Messages.InvalidToolTaskSpindleCombination;
						}

						retVal.Add(toolTaskProperties);
					}
				}
				else
				{
					// An empty ToolProperties result is reported as a table error.
					sValidation = Messages.PropertiesTableError;
				}
			}
			catch (Exception ex)
			{
				// The exception reaches the caller after the finally block closes the connection;
				// nothing is shown to the user here.
				throw ex;
			}
			finally
			{
				oleDBConnection.Close();
			}

			if (sValidation != string.Empty)
			{
				throw new Exception(sValidation);
			}

			return retVal;
		}

		/// <summary>
		/// Follows the same read-then-validate pattern as GetDefaultToolTasks, but takes every row
		/// of LaserValidator. An empty table throws PropertiesTableError.
		/// </summary>
		public List<LaserValidator> GetLaserValidators()
		{
			string sValidation = string.Empty;
			List<LaserValidator> retVal = new List<LaserValidator>();
			OleDbConnection oleDBConnection = OpenDB();
			if (oleDBConnection == null)
			{
				throw new Exception("Can not connect to database.");
			}
			try
			{
				// Get LaserValidator
				string selectCommand = "SELECT * FROM LaserValidator";

				DataSet ds = new DataSet();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
				dataAdapter.SelectCommand = new OleDbCommand(selectCommand, oleDBConnection);
				new OleDbCommandBuilder(dataAdapter);
				dataAdapter.Fill(ds);

				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{

					for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
					{
						DataRow r = (ds.Tables[0].Rows[i]);
						LaserValidator validator = new LaserValidator();
						validator.PropertyName = (string)r["Property"];
						// Unboxing to float needs Single columns; a Double column throws
						// InvalidCastException.
						validator.MinimumValue = (float)r["Minimum"];
						validator.MaximumValue = (float)r["Maximum"];
						validator.DefaultValue = (float)r["Default_Val"];
						validator.MinimumActive = (bool)r["Minimum_Active"];
						validator.MaximumActive = (bool)r["Maximum_Active"];
						validator.DefaultActive = (bool)r["Default_Active"];
						retVal.Add(validator);

					}
				}
				else
				{
					sValidation = Messages.PropertiesTableError;
				}

			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				oleDBConnection.Close();
			}

			if (sValidation != string.Empty)
			{
				throw new Exception(sValidation);
			}
			return retVal;

		}

		/// <summary>
		/// Method selects the ToolTask parameters for the combination of tool, material and spindle type.
		/// </summary>
		/// <param name="theToolTask">ToolTask parameters that will be taken from DB</param>
		/// <param name="theToolClassID">Index of the Tool in table <b>Tools</b></param>
		/// <param name="theSpindleType">SpindleType of the spindle in table <b>SpindleType</b></param>
		/// <param name="theMaterialGUID">GUID of the Material in table <b>Materials</b></param>
		/// <param name="theWorkingMode">Working mode</param>
		public void GetPritalioTaskParameter(ref ToolTask theToolTask, string theToolClassID, string theSpindleType, string theMaterialGUID, int theWorkingMode)
		{
			// Fills the caller's ToolTask in place; only its properties are set. The method throws
			// if no row matches, or if the matched row is flagged invalid.
			string sValidation = string.Empty;
			OleDbConnection oleDBConnection = default(OleDbConnection);
			if (theToolTask == null)
			{
				throw new ArgumentNullException();
			}

			// Connect to database
			if (oleDBConnection == null)
			{
				oleDBConnection = OpenDB();
			}
			if (oleDBConnection == null)
			{
				throw new Exception("Can not connect to database.");
			}
			try
			{
				// Get tools list from database
				string selectCommand = "SELECT * FROM ToolProperties WHERE ToolClassID = ? AND SpindleType = ? AND MaterialGUID = ? AND WorkingMode = ?";

				DataSet ds = new DataSet();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
				dataAdapter.SelectCommand = new OleDbCommand(selectCommand, oleDBConnection);
				// OLE DB binds '?' placeholders by position, so these four AddWithValue calls must
				// stay in the same order as the WHERE conditions. Null arguments are sent as empty
				// strings.
				dataAdapter.SelectCommand.Parameters.AddWithValue("?", theToolClassID ?? string.Empty);
				dataAdapter.SelectCommand.Parameters.AddWithValue("?", theSpindleType ?? string.Empty);
				dataAdapter.SelectCommand.Parameters.AddWithValue("?", theMaterialGUID ?? string.Empty);
				dataAdapter.SelectCommand.Parameters.AddWithValue("?", theWorkingMode);
				new OleDbCommandBuilder(dataAdapter);
				dataAdapter.Fill(ds);

				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					// fill out values
					DataRow r = (ds.Tables[0].Rows[0]);
					// If several rows share the same combination, only the first one is used.
					theToolTask.FeedSpeed_mm_s = (double)r["FeedSpeed_mm_s"];
					theToolTask.HeadDownTime_ms = (double)r["HeadDownTime_ms"];
					theToolTask.RotationSpeed_rpm = (int)r["RotationSpeed_rpm"];
					// The double cast needs MaxLifeCycle_mm to be a Double column in this table.
					theToolTask.MaxLifeCycle_mm = (double)r["MaxLifeCycle_mm"];
					theToolTask.MaxPenetrationDepth2_5D_mm = (double)r["Max_Penetration_depth_2_5D_mm"];
					theToolTask.ZSpeed_mm_s = (double)r["Z_Speed_mm_s"];
					theToolTask.ZPenetrationOffset_mm = (double)r["Z_Penetration_Offset_mm"];
					int spindleType = System.Convert.ToInt32((string)(r["SpindleType"]));
					theToolTask.SpindleType = (SpindleType)spindleType;
					bool isValid = (bool)r["IsValid"];
					if (!isValid)
					{
						sValidation = Messages.InvalidToolTaskSpindleCombination;
					}
				}
				else
				{
					// No row for this tool, spindle, material and mode combination is reported as
					// an invalid tool/material combination.
					sValidation = Messages.InvalidToolTaskMaterialCombination;
				}

			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				oleDBConnection.Close();
			}

			if (sValidation != string.Empty)
			{
				throw new Exception(sValidation);
			}
		}

		/// <summary>
		/// Returns null when the database cannot be opened or the ID list is null or empty.
		/// Otherwise it returns a list, which stays null only if the query throws.
		/// </summary>
		public List<ToolInstance> GetToolInstances(List<string> theUniqueIDs)
		{
			OleDbConnection oleDBConnection = OpenDB();
			if (oleDBConnection == null)
			{
				CProMessageBox.ShowError(Messages.OpenDatabaseError, Messages.OpenDatabaseErrorCaption);
				return null;
			}

			if (theUniqueIDs == null || theUniqueIDs.Count == 0)
			{
				return null;
			}

			List<ToolInstance> retVal = null;
			try
			{
				StringBuilder sbuilder = new StringBuilder();
				int cnt = theUniqueIDs.Count, i;

				for (i = 0; i < cnt; i++)
				{
					string ids = "?";
					// One '?' per ID, with no trailing comma after the last: three IDs give "?, ?,
					// ?". The IDs are then bound in the same order below.
					if (i == cnt - 1)
					{
						sbuilder.Append(ids);
					}
					else
					{
						sbuilder.Append(ids + ", ");
					}
				}

				// Get tools list from database
				string selectCommand = m_ToolsMaterialView + " AND UniqueIDBase IN(";
				// Appends to the view's WHERE clause, so the ID filter is combined with the view's
				// material condition.
				selectCommand = selectCommand + sbuilder.ToString() + @")";

				DataSet ds = new DataSet();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
				dataAdapter.SelectCommand = new OleDbCommand(selectCommand, oleDBConnection);
				foreach (string uniqueID in theUniqueIDs)
				{
					dataAdapter.SelectCommand.Parameters.AddWithValue("?", uniqueID ?? string.Empty);
				}
				new OleDbCommandBuilder(dataAdapter);
				dataAdapter.Fill(ds);
				retVal = new List<ToolInstance>();
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					DataRow r = ds.Tables[0].Rows[0];
					ToolInstance t = new ToolInstance();
					retVal.Add(t);
				}
			}
			catch (Exception ex)
			{
				CProMessageBox.ShowException(ex);
			}
			finally
			{
				oleDBConnection.Close();
			}

			return retVal;
		}

		/// <summary>
		/// Method gets ToolsMatrialsView.
		/// </summary>
		/// <returns>ToolsMatrialsView.</returns>
		public DataTableAdapter GetPritalioToolsTable()
		{
			// Each call replaces the stored adapter with a fresh read, so Update can no longer
			// reach unsaved edits made in a table returned by an earlier call.
			m_PritalioToolsDataTblAd = GetTable("SELECT * FROM Tools");
			return m_PritalioToolsDataTblAd;
		}

		/// <summary>
		/// Method gets ToolsMatrialsView.
		/// </summary>
		/// <returns>ToolsMatrialsView.</returns>
		public DataTableAdapter GetPritalioDefaultsTable()
		{
			// Stored so Update can write its changes back. GetTable returns null on failure, and
			// Update then skips this table.
			m_PritaliosDefaultsDataTblAd = GetTable("SELECT * FROM ToolProperties");
			return m_PritaliosDefaultsDataTblAd;
		}

		/// <summary>
		/// Method gets all the material which are from type Pritalio.
		/// </summary>
		/// <returns>ToolsMatrialsView.</returns>
		public DataTableAdapter GetMaterialsTable()
		{
			// Stored so Update saves it and then reloads the material cache.
			m_MaterialsDataTblAd = GetTable("SELECT * FROM Materials");
			return m_MaterialsDataTblAd;
		}

		/// <summary>
		/// Method gets ToolsMatrialsView for pritalio.
		/// </summary>
		/// <returns>ToolsMatrialsView.</returns>
		public DataTableAdapter GetToolsMatrialsView()
		{
			// Stored so Update can copy its edited rows into ToolProperties. This table is never
			// written back through its own adapter.
			m_ToolsMaterialViewDataTblAd = GetTable(m_ToolsMaterialView);
			return m_ToolsMaterialViewDataTblAd;
		}

        /// <summary>
        /// Method gets real tools from ToolMaterialMachine.
        /// </summary>
        /// <returns>ToolsMatrialsView.</returns>
        public List<ToolMaterialMachine> GetToolMaterialMachine()
        {
            // Rereads the view on every call and replaces the stored view adapter, so Update no
            // longer sees edits made in the earlier table.
            DataTableAdapter toolMatView = GetToolsMatrialsView();
            if (toolMatView == null)
            {
                return null;
            }


            List<ToolMaterialMachine> result = new List<ToolMaterialMachine>();
            foreach (DataRow row in toolMatView.DataTable.Rows)
            {
                //Name 
                string name = (string)row[SQLMtblColumns.SQLToolname];
                //Machine
                string machine = (string)row[SQLMtblColumns.SQLMaterialsMachinery];
                // The direct casts in this loop need matching column types, such as Integer for
                // the rotation speed. A DBNull makes the whole call throw, because nothing in this
                // method catches.
                double diameter = (double)row["Diameter_mm"];

                //ToolParameters-Objekt
				ToolParameters parameters = new ToolParameters((double)row[SQLMtblColumns.SQLMaxLifeCycle_mm], (double)row[SQLMtblColumns.SQLZSpeed_mm_s], (int)row[SQLMtblColumns.SQLRotationSpeed_rpm], (double)row[SQLMtblColumns.SQLMax2_5D_Penetration_mm],
					(double)row[SQLMtblColumns.SQLZPenetrationOffset_mm], (double)row[SQLMtblColumns.SQLHeadDownTime_ms], (double)row[SQLMtblColumns.SQLFeedSpeed_mm_s], row);

                //uniqueID
				string uniqueID = (string)row[SQLMtblColumns.SQLUnique];
                //ist die Kombination valide?
                bool isValid = (bool)row[SQLMtblColumns.SQLIsValid];

                // Uses the same display format as GetPritalioTools, for example "Mill D3 mm", so
                // names from both sources match.
                name = name + " D" + diameter.ToString() + " mm";

                // The source DataRow is also passed to ToolParameters and to the entry.
                ToolMaterialMachine entry = new ToolMaterialMachine(name, machine, uniqueID, parameters, isValid, row);

                result.Add(entry);
            }
            return result;
        }

        /// <summary>
		/// Method set the available property 
		/// </summary>
		/// <param name="theAvailableMaterials">List with the available materials</param>
		public bool SetAvailableMaterials(IEnumerable<Material> theAvailableMaterials)
		{
			// The reset runs as a separate command before the transaction and is not part of it.
			// Its failure is not shown, and its result is not checked.
			string preCommand = "UPDATE Materials SET Available = FALSE WHERE Available = TRUE";

			ExecuteCommand(preCommand, false);

			OleDbConnection oleDBConnection = OpenDB();
			if (oleDBConnection == null)
			{
				CProMessageBox.ShowError(Messages.OpenDatabaseError, Messages.OpenDatabaseErrorCaption);
				return false;
			}

			OleDbTransaction transaction = null;
			try
			{
				transaction = oleDBConnection.BeginTransaction();
				// Each material is matched on both GUID and Name, so an entry whose name differs
				// from the stored one updates no row.
				foreach (var item in theAvailableMaterials)
				{
					string command = "UPDATE Materials SET Available = ? WHERE GUID = ? AND Name = ? ";

					OleDbCommand oleDBCommand = oleDBConnection.CreateCommand();
					oleDBCommand.Transaction = transaction;
					oleDBCommand.CommandText = command;
					// The order must match the three '?' in the command text: flag, GUID, name.
					// The bool is sent through ToInt.
					oleDBCommand.Parameters.AddWithValue("?", item.Available.ToInt());
					oleDBCommand.Parameters.AddWithValue("?", item.GUID ?? string.Empty);
					oleDBCommand.Parameters.AddWithValue("?", item.Name ?? string.Empty);
					oleDBCommand.ExecuteNonQuery();
				}
				transaction.Commit();
			}
			catch (Exception ex)
			{
				// transaction is still null when BeginTransaction itself failed, so no rollback is
				// attempted in that case.
				if (transaction != null)
				{
					transaction.Rollback();
				}
				CProMessageBox.ShowException(ex);
				return false;
			}
			finally
			{
				oleDBConnection.Close();
			}

			return true;
		}

		/// <summary>
		/// Opens its own connection, binds the positional parameters in order, and returns false on
		/// any failure. theShowExeption controls only whether the command's exception is shown; a
		/// connection failure is always shown.
		/// </summary>
		private bool ExecuteCommand(string theCommand, bool theShowExeption, params object[] theParameters)
		{
			var ret = true;
			OleDbConnection oleDBConnection = null;
			if (oleDBConnection == null)
			{
				oleDBConnection = OpenDB();
			}
			if (oleDBConnection == null)
			{
				CProMessageBox.ShowError(Messages.OpenDatabaseError, Messages.OpenDatabaseErrorCaption);
				return false;
			}
			try
			{
				OleDbCommand command = oleDBConnection.CreateCommand();
				command.CommandText = theCommand;
				// A params call with no extra arguments passes an empty array, so this check skips
				// only an explicit null.
				if (theParameters != null)
				{
					foreach (object parameter in theParameters)
					{
						command.Parameters.AddWithValue("?", parameter);
					}
				}
				command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				if (theShowExeption)
				{
					CProMessageBox.ShowException(ex);
				}
				ret = false;
			}
			finally
			{
				oleDBConnection.Close();
			}

			return ret;
		}

		/// <summary>
		/// Returns null when the database cannot be opened or the query fails, and shows the error
		/// to the user in both cases.
		/// </summary>
		private DataTableAdapter GetTable(string theCommand, params object[] theParameters)
		{
			OleDbConnection oleDBConnection = null;

			DataTableAdapter retVal = null;
			oleDBConnection = OpenDB();
			if (oleDBConnection == null)
			{
				CProMessageBox.ShowError(Messages.OpenDatabaseError, Messages.OpenDatabaseErrorCaption);
				return null;
			}

			try
			{
				var selectCommand = theCommand;
				DataSet ds = new DataSet();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
				dataAdapter.SelectCommand = new OleDbCommand(selectCommand, oleDBConnection);
				if (theParameters != null)
				{
					foreach (object parameter in theParameters)
					{
						dataAdapter.SelectCommand.Parameters.AddWithValue("?", parameter);
					}
				}
				// The command builder attaches to dataAdapter and generates its insert, update and
				// delete commands. This lets the returned wrapper save the table later.
				new OleDbCommandBuilder(dataAdapter);
				dataAdapter.Fill(ds);

				if (ds.Tables.Count > 0)
				{
					retVal = new DataTableAdapter(dataAdapter, ds.Tables[0]);
				}
			}
			catch (Exception ex)
			{
				CProMessageBox.ShowException(ex);
			}
			finally
			{
				// Closing here does not block later saves: a DbDataAdapter opens a closed
				// connection itself during Update and closes it afterward.
				oleDBConnection.Close();
			}

			return retVal;
		}

		/// <summary>
		/// Sends the changed settings from the data tables to the database.
		/// </summary>
		public void Update()
		{
			// View edits are not saved through the view's adapter. Each modified view row is
			// copied into a freshly read ToolProperties table and located there by a four-column
			// key.
			if (m_ToolsMaterialViewDataTblAd != null)
			{
				DataTableAdapter defaultsDataTblAd = GetTable("SELECT * FROM ToolProperties");
				if (defaultsDataTblAd != null)
				{
					DataTable dTable = defaultsDataTblAd.DataTable;
					foreach (DataRow dRow in m_ToolsMaterialViewDataTblAd.DataTable.Rows)
					{
						if (dRow.RowState == DataRowState.Modified)
						{
							try
							{
								// Rows.Find needs a primary key, so tool class, material GUID,
								// spindle type and working mode are declared as one. The values in
								// objMyArr must follow the same order.
								dTable.PrimaryKey = new DataColumn[4] { dTable.Columns[ToolPropertyNames.SQLToolClassId],
																		dTable.Columns[ToolPropertyNames.SQLMaterialguid],
																		dTable.Columns[ToolPropertyNames.SQLSpindleType],
																		dTable.Columns[ToolPropertyNames.SQLWorkingmode]};
								object[] objMyArr = new object[4];
								objMyArr[0] = (string)dRow[SQLMtblColumns.SQLClassID];
								objMyArr[1] = (string)dRow[SQLMtblColumns.SQLMaterialguid];
								objMyArr[2] = (string)dRow[SQLMtblColumns.SQLSpindleType];
								// The view column must hold an Int16 for this unboxing cast.
								objMyArr[3] = (short)dRow[SQLMtblColumns.SQLWorkingMode];
								// Find returns null when no ToolProperties row has this key. The
								// assignments that follow then throw, and the catch shows the
								// error for this row only.
								DataRow myRow = dTable.Rows.Find(objMyArr);
								myRow[ToolPropertyNames.SQLMaxlifecycle] = (double)dRow[SQLMtblColumns.SQLMaxLifeCycle_mm];
								myRow[ToolPropertyNames.SQLZspeed_mm_s] = (double)dRow[SQLMtblColumns.SQLZSpeed_mm_s];
								myRow[ToolPropertyNames.SQLRotationspeed_rpm] = (int)dRow[SQLMtblColumns.SQLRotationSpeed_rpm];
								myRow[ToolPropertyNames.SQLMax_2_5d_penetration_mm] = (double)dRow[SQLMtblColumns.SQLMax2_5D_Penetration_mm];
								myRow[ToolPropertyNames.SQLZpenetrationoffset_mm] = (double)dRow[SQLMtblColumns.SQLZPenetrationOffset_mm];
								myRow[ToolPropertyNames.SQLHeaddowntime_ms] = (double)dRow[SQLMtblColumns.SQLHeadDownTime_ms];
								myRow[ToolPropertyNames.SQLFeedspeed_mm_s] = (double)dRow[SQLMtblColumns.SQLFeedSpeed_mm_s];
								myRow[IsValid] = (bool)dRow[SQLMtblColumns.SQLIsValid];
								// Saves after each row, so earlier rows stay saved even if a later
								// row fails.
								defaultsDataTblAd.Update();
							}
							catch (Exception ex)
							{
								CProMessageBox.ShowException(ex);
							}
						}
					}
				}
			}

			if (m_MaterialsDataTblAd != null)
			{
				// After saving, the material cache is reloaded so Materials and AvailableMaterials
				// see the change.
				m_MaterialsDataTblAd.Update();
				GetMaterials();
			}

			// Saved on its own, apart from the view edits above, which were written through a
			// separate copy of ToolProperties.
			if (m_PritaliosDefaultsDataTblAd != null)
			{
				m_PritaliosDefaultsDataTblAd.Update();
			}

			if (m_PritalioToolsDataTblAd != null)
			{
				m_PritalioToolsDataTblAd.Update();
			}
		}

		/// <summary>
		/// Add a new material to the list and DB.
		/// </summary>
		public bool AddMaterial(string theName, bool IsAvailabe)
		{
			// Names are treated as unique: an existing row with the same name rejects the add. If
			// the lookup itself fails and returns null, the insert still goes ahead.
			DataTableAdapter dt;
			dt = GetTable("SELECT * FROM Materials WHERE Name = ?", theName ?? string.Empty);
			if (dt != null)
			{
				if (dt.DataTable.Rows.Count > 0)
				{
					CProMessageBox.ShowError("A material with this name already exists.", "Add material");
					return false;
				}
			}

			string s = Guid.NewGuid().ToString();
			//Here s is the Unique ID of the material

			var insertCommand = new string[7];
			insertCommand[0] = "INSERT INTO Materials(";
			insertCommand[1] = "GUID, ";
			insertCommand[2] = "Name, ";
			insertCommand[3] = "Available, ";
			insertCommand[4] = "Machinery";
			insertCommand[5] = ") VALUES(";
			// Machinery is fixed to the literal 'Machine'. The three '?' take the GUID, the name
			// and the availability, in the same order as the arguments to ExecuteCommand below.
			insertCommand[6] = "?, ?, ?, 'Machine')";

			var theCommand = string.Concat(insertCommand);

			if (!ExecuteCommand(theCommand, true, s, theName ?? string.Empty, IsAvailabe.ToInt()))
			{
				return false;
			}

			// Subscribers run synchronously. Any exception from them, such as MaterialAddedHandler
			// failing to create the default rows, deletes the material by name and returns false.
			if (m_MaterialAdded != null)
			{
				try
				{
					m_MaterialAdded.Invoke(this, new EventMaterialAdded(new Material(s, theName, IsAvailabe, false)));
				}
				catch (Exception e)
				{
					e.ToString();
					RemoveMaterial(theName);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Remove Material to the list and DB.
		/// </summary>
		public bool RemoveMaterial(string theName)
		{
			// Deletes by name, so every row with that name is removed. A null name is sent as an
			// empty string.
			string removeCommand = @"DELETE FROM Materials WHERE Name = ?";

			return ExecuteCommand(removeCommand, false, theName ?? string.Empty);
		}

		/// <summary>
		/// Adds default tool parameter rows for the given material.
		/// </summary>
		/// <param name="theMaterial">Material the default rows are created for.</param>
		/// <returns><i>true</i> if the rows were added.</returns>
		private bool AddMaterialToPritalioDefaults(Material theMaterial)
		{
			// Creates one row for each tool and each SpindleType value: 5 tools and 3 spindle
			// types give 15 rows. Every row has working mode 2, zero parameters and IsValid false.
			var retVal = true;

			// parameters will be in Table "PritaliosDefaults"
			DataTableAdapter dtableAdapter = GetPritalioDefaultsTable();

			// Rereads the tool list from the database instead of using m_Tools. Each tool's
			// ClassID keys its rows.
			var machines = GetPritalioTools();

			// GetPritalioDefaultsTable also replaced the adapter that Update saves, so Update no
			// longer saves unsaved edits in the previous one.
			if (dtableAdapter == null)
			{
				return false;
			}

			if (machines == null)
			{
				return false;
			}

			if (theMaterial.GUID == null)
			{
				return false;
			}

			foreach (var toolDescription in machines)
			{
				foreach (var spindleType in (SpindleType[])Enum.GetValues(typeof(SpindleType)))
				{
					var dtableRow = dtableAdapter.DataTable.NewRow();
					dtableRow[ToolPropertyNames.SQLToolClassId] = toolDescription.ClassID;
					// The spindle type is stored as the enum's number in text form, which is how
					// the readers parse it back with Convert.ToInt32.
					dtableRow[ToolPropertyNames.SQLSpindleType] = ((int)spindleType).ToString();
					dtableRow[ToolPropertyNames.SQLMaterialguid] = theMaterial.GUID;
					dtableRow[ToolPropertyNames.SQLWorkingmode] = (short)2;
					dtableRow[ToolPropertyNames.SQLMaxlifecycle] = 0;
					dtableRow[ToolPropertyNames.SQLZspeed_mm_s] = 0;
					dtableRow[ToolPropertyNames.SQLRotationspeed_rpm] = 0;
					dtableRow[ToolPropertyNames.SQLMax_2_5d_penetration_mm] = 0;
					dtableRow[ToolPropertyNames.SQLZpenetrationoffset_mm] = 0;
					dtableRow[ToolPropertyNames.SQLHeaddowntime_ms] = 0;
					dtableRow[ToolPropertyNames.SQLFeedspeed_mm_s] = 0;
					dtableRow[IsValid] = false;

					dtableAdapter.DataTable.Rows.Add(dtableRow);
				}
			}

			// A single Update writes all the new rows. Its exceptions are not caught here; they
			// pass through the handler to AddMaterial, which then removes the material.
			dtableAdapter.Update();
			return retVal;
		}

		/// <summary>
		/// Method belongs to the <i>MaterialAdded</i> delegate.
		/// </summary>
		/// <param name="theSender">Sender of this method.</param>
		/// <param name="theArgs">Arguments holding the added material.</param>
		private void MaterialAddedHandler(object theSender, EventMaterialAdded theArgs)
		{
			// Turns a false result into OperationCanceledException. AddMaterial reacts only to
			// exceptions, so this is how it learns to undo the insert.
			bool success = false;
			if (theArgs == null || theArgs.Material == null)
			{
				throw new ArgumentNullException();
			}

			success = AddMaterialToPritalioDefaults(theArgs.Material);

			if (!success)
			{
				throw new OperationCanceledException();
			}
		}

		/// <summary>
		/// Reads the tools of the current toolset and RF toolset from the database.
		/// </summary>
		public void IniToolsetLists()
		{
			// Loads only once: when both lists are non-null the method returns. After a failure
			// both are set back to null, so the next call tries again.
			if (myToolsetList != null && myRFToolsetList != null)
			{
				return;
			}

			OleDbConnection oleDBConnection = OpenDB();
			if (oleDBConnection == null)
			{
				return;
			}

			try
			{
				string selectCommand = "SELECT * FROM Toolset";

				DataSet ds = new DataSet();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
				dataAdapter.SelectCommand = new OleDbCommand(selectCommand, oleDBConnection);
				new OleDbCommandBuilder(dataAdapter);
				dataAdapter.Fill(ds);

				DataTable dataTable = ds.Tables[0];
				myToolsetList = new List<sToolCount>();
				myRFToolsetList = new List<sToolCount>();
				foreach (DataRow dataRow in dataTable.Rows)
				{
					sToolCount toolCount = new sToolCount();
					// Each Toolset row adds one entry to both lists, so the lists keep the same
					// length and row order.
					sToolCount rfToolCount = new sToolCount();
					toolCount.ClassID = (string)dataRow["ClassID"];
					toolCount.Count = (int)dataRow["Count"];
					rfToolCount.ClassID = (string)dataRow["RFClassID"];
					rfToolCount.Count = (int)dataRow["RFCount"];
					myToolsetList.Add(toolCount);
					myRFToolsetList.Add(rfToolCount);
				}
			}
			catch (Exception ex)
			{
				CProMessageBox.ShowException(ex);
				myToolsetList = null;
				myRFToolsetList = null;
			}
			finally
			{
				oleDBConnection.Close();
			}
		}
		#endregion

		#region Static methods...
		/// <summary>
		/// Get the number of tools that are in the current toolset. It is only a subset of the given tools.
		/// </summary>
		/// <param name="theTool">Tooltype</param>
		/// <returns>0 = tool not in toolset; 1,2,3... valid Toolnumber</returns>
		static public int InToolset(StandardTools theTool)
		{
			return InToolset(theTool.ToolToClassID());
		}

		/// <summary>
		/// Get the number of tools that are in the current toolset. It is only a subset of the given tools.
		/// </summary>
		/// <param name="theToolClassId">ClassID of the tool</param>
		/// <returns>0 = tool not in toolset; 1,2,3... valid Toolnumber</returns>
		static public int InToolset(string theToolClassId)
		{
			// Needs IniToolsetLists to have succeeded first; while the list is null, the foreach
			// throws NullReferenceException. Returns the Count of the first entry with a matching
			// ClassID, or 0.
			foreach (sToolCount t in myToolsetList)
			{
				if (t.ClassID == theToolClassId)
				{
					return t.Count;
				}
			}

			return 0;
		}

		/// <summary>
		/// Get the number of tools that are in the current toolset. It is only a subset of the given tools.
		/// </summary>
		/// <param name="theTool">Tooltype</param>
		/// <returns>0 = tool not in toolset; 1,2,3... valid Toolnumber</returns>
		static public int InRFToolset(StandardTools theTool)
		{
			return InRFToolset(theTool.ToolToClassID());
		}

		/// <summary>
		/// Get the number of tools that are in the current toolset. It is only a subset of the given tools.
		/// </summary>
		/// <param name="theToolClassId">ClassID of the tool</param>
		/// <returns>0 = tool not in toolset; 1,2,3... valid Toolnumber</returns>
		static public int InRFToolset(string theToolClassId)
		{
			// Same lookup over the RF list, with the same precondition on IniToolsetLists.
			foreach (sToolCount t in myRFToolsetList)
			{
				if (t.ClassID == theToolClassId)
				{
					return t.Count;
				}
			}

			return 0;
		}

		/// <summary>
		/// Static field initializers run before this body, so the instance is created first. These
		/// lines then leave both toolset lists null.
		/// </summary>
		static ToolDBHandler()
		{
			myToolsetList = null;
			myRFToolsetList = null;
		}

		/// <summary>
		/// One ClassID with its count. A ClassID may appear more than once, but the lookups see
		/// only the first entry.
		/// </summary>
		struct sToolCount
		{
			// ToolClassId
			public string ClassID;
			public int Count;
		}
		#endregion
	}
}
