/*
 * Keeps the data server's configuration in memory and converts it between stored text and typed
 * values. Local database connection parameters come from the settings file into a Hashtable. Every
 * other setting lives in DataTables that LoadSettings reads through the shared database mediator,
 * so LoadSettings must succeed before any table-backed property is used. Properties find one row
 * by key under a lock on the table object and map DBNull or blank text to defaults. SaveSettings
 * writes the file values and the tables back, optionally inside one transaction. A few methods
 * write straight to the database instead, and the *Param tables show millisecond settings as whole
 * seconds.
 */
using System;
using System.Data;
using System.IO;
using System.Collections;
using System.Windows.Forms ;
using QuaneRen.Globals;
using QuaneRen.MP2003.Globals ;
using QuaneRen.MP2003.DBManager.Updater ;
using QuaneRen.MP2003.DataProviders;
using QuaneRen.MP2003.WebGate;
using System.Net;
using System.Collections.Generic;
using System.Net.Sockets;

namespace QuaneRen.MP2003.DataServer
{
	/// <summary>
	/// Each instance owns its own tables and mediator. The static members read only the process
	/// command line, fixed values or the application startup folder, so they can be used before any
	/// instance has loaded settings.
	/// </summary>
	internal class MPSettings
	{	
		/// <summary>
		/// Key/value rows of the main server settings table. Nearly every property finds one row by
		/// its key with Rows.Find, which requires the loaded table to carry a primary key. Unless a
		/// property says otherwise, it indexes the found row without a null check, so that row must
		/// already exist. LoadSettings assigns a new table to this field, which also changes the
		/// object that the properties lock on.
		/// </summary>
		DataTable dataServerConfig = new DataTable() ;
		/// <summary>
		/// Settings keyed by key and profile ID together. They are read with Select filters rather
		/// than Rows.Find, and the SyncParam property exposes them per profile.
		/// </summary>
		DataTable dataSyncServerConfig = new DataTable() ;
		/// <summary>
		/// Pump settings for every pump profile. The Pump* getters select rows for
		/// CurPumpProfileID, and the PumpParam property exposes them in seconds.
		/// </summary>
		DataTable dataPumpConfig = new DataTable() ;
		/// <summary>
		/// Single-profile settings for the sales-area manager pump, keyed by Key alone and read
		/// with Rows.Find.
		/// </summary>
		DataTable sareaMgrPumpConfig = new DataTable() ;
		DataTable processingPumpConfig = new DataTable() ;
		DataTable dataSyncClntConfig = new DataTable() ;
		DataTable sareaClntConfig = new DataTable() ;
		/// <summary>
		/// Rows describing remote clients. ScheduledClientsList turns them into RemoteClient
		/// objects, and SaveSettings replaces the whole database table with them.
		/// </summary>
		DataTable scheduledClients = new DataTable() ;

		/// <summary>
		/// List of sync profiles. The SyncParam getter emits one block of parameter rows for each
		/// row of this table.
		/// </summary>
		DataTable dataSyncProfile = new DataTable() ;
		/// <summary>
		/// List of pump profiles, used by the PumpParam getter the same way dataSyncProfile is used
		/// by SyncParam.
		/// </summary>
		DataTable dataPumpProfile = new DataTable() ;
		/// <summary>
		/// Sales-area manager action rows and their field rows. LoadSettings reads them, the
		/// properties hand them out by reference, and SaveSAreaMgrActions writes them back.
		/// </summary>
		DataTable saMgrAction = new DataTable() ;
		DataTable saMgrActionFields = new DataTable() ;

		/// <summary>
		/// Local database connection parameters, keyed by the DBConst names and held as strings.
		/// LoadSettings fills it from the settings file, the Local* properties read and change it
		/// under its own lock, and SaveSettings writes it back to the file.
		/// </summary>
		Hashtable localBaseConfig = new Hashtable() ;

		ArrayList paramsToCheck = new ArrayList() ;
		/// <summary>
		/// Shared database access object. Every method here that talks to the database locks this
		/// instance, so database work started from this class runs one call at a time.
		/// </summary>
		IMPDataBase baseMediator = new MPBaseMediator() ;
        /// <summary>
        /// Port that WebGatePort returns when no stored row or value exists.
        /// </summary>
        const int DefaultWebGatePort = 81;

		internal MPSettings()
		{
		}

		/// <summary>
		/// Compares the text with every process argument, exactly and ignoring case, so a prefix or
		/// substring does not match. Environment.GetCommandLineArgs puts the program name first,
		/// and that element is compared too.
		/// </summary>
		static public bool CommandLineHasArg( string arg )
		{
			string[] args = Environment.GetCommandLineArgs();
			foreach(string cmdArg in args)
				if( String.Compare(arg, cmdArg, true) == 0 )
					return true ;
			return false;
		}

		/// <summary>
		/// True when the run-service switch name held by Autorun appears among the arguments. The
		/// two helpers below work the same way for their own switches.
		/// </summary>
		static internal bool GetCommandLineAutorun()
		{
			return CommandLineHasArg( Autorun.ParamRunService );
		}

		static internal bool GetCommandLineSmallEditionMode()
		{
			return CommandLineHasArg( Autorun.ParamSmallEditionMode );
		}

		static internal bool GetCommandLineUnlock()
		{
			return CommandLineHasArg( Autorun.ParamUnlockApp );
		}

        /// <summary>
        /// Always reports the data server system type, whatever the connected database records.
        /// LocalDBSystemType reads the stored value instead.
        /// </summary>
        internal static QuaneRen.MP2003.Globals.SystemType LocalSystemType
        {
			get		
			{	
				return SystemType.DataSrv ;				
			}
        }

		/// <summary>
		/// Kept under the application-name key of the main table. A DBNull cell reads as an empty
		/// string, and the setter stores the given text as it is.
		/// </summary>
		internal string LocalSystemName
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.AppName );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull  )
						return "" ;
					
					return (string)val ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.AppName );
					row[ SyncConst.DataSrvConfig.Value ] = value ;
				}
			}
		}

		/// <summary>
		/// The ID is stored as text. The setter writes value.ToString() and the getter converts it
		/// back, returning 0 for DBNull. For example, 17 is stored as "17" and read back as 17.
		/// </summary>
		internal int LocalSystemID
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SysID );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull  )
						return 0 ;
					
					return Convert.ToInt32( val );
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SysID );
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// Boolean flags of this kind are stored as "1" or "0". On read, DBNull or 0 gives false
		/// and any other integer gives true, so a hand-edited "2" also counts as blocked. Text that
		/// is not a number makes Convert.ToInt32 throw.
		/// </summary>
		internal bool Server2ClientSyncBlocked
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.Server2ClientBlocked );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (Convert.ToInt32( val ) == 0) )
						return false ;
					
					return true ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.Server2ClientBlocked );
					if( value == true )
					{
						row[ SyncConst.DataSrvConfig.Value ] = "1" ;
					}
					else
					{
						row[ SyncConst.DataSrvConfig.Value ] = "0" ;
					}
				}
			}
		}

		/// <summary>
		/// Size in bytes, with a default of 10 MB (10*1024*1024 = 10485760) when the cell is DBNull
		/// or holds zero. FileLogSizeInMBytes reads and writes the same row, so both properties are
		/// views of one stored number.
		/// </summary>
		internal int FileLogSizeInBytes
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.FileLogSize );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (Convert.ToInt32( val ) == 0) )
						return 10*1024*1024 ;
					
					return Convert.ToInt32( val );
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.FileLogSize );
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// Megabyte view of the log size row. 10485760 reads as 10, and integer division drops any
		/// remainder, so 15000000 bytes reads as 14. The setter multiplies by 1048576 before
		/// storing, so 20 becomes "20971520". Any input above 2047 no longer fits an Int32 after
		/// that multiplication.
		/// </summary>
		internal int FileLogSizeInMBytes
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.FileLogSize );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (Convert.ToInt32( val ) == 0) )
						return 10 ;
					
					return Convert.ToInt32( val ) / (1024*1024);
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.FileLogSize );
					row[ SyncConst.DataSrvConfig.Value ] = (value * 1024 * 1024 ).ToString() ;
				}
			}
		}

		/// <summary>
		/// Same pattern as the log size, with a default of 100 MB (104857600 bytes) when the cell
		/// is DBNull or zero.
		/// </summary>
		internal int ArcPartitionSizeInBytes
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcPartitionSize );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (Convert.ToInt32( val ) == 0) )
						return 100*1024*1024 ;
					
					return Convert.ToInt32( val );
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcPartitionSize );
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// Megabyte view of the archive partition row. 104857600 reads as 100, and the setter
		/// stores value*1048576, with the same truncation and Int32 limit as FileLogSizeInMBytes.
		/// </summary>
		internal int ArcPartitionSizeInMBytes
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcPartitionSize );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (Convert.ToInt32( val ) == 0) )
						return 100 ;
					
					return Convert.ToInt32( val ) / (1024*1024);
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcPartitionSize );
					row[ SyncConst.DataSrvConfig.Value ] = (value * 1024 * 1024 ).ToString() ;
				}
			}
		}

		/// <summary>
		/// Same storage and read rule as Server2ClientSyncBlocked, for the client-to-server
		/// direction.
		/// </summary>
		internal bool Client2ServerSyncBlocked
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.Client2ServerBlocked );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (Convert.ToInt32( val ) == 0) )
						return false ;
					
					return true ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.Client2ServerBlocked );
					if( value == true )
					{
						row[ SyncConst.DataSrvConfig.Value ] = "1" ;
					}
					else
					{
						row[ SyncConst.DataSrvConfig.Value ] = "0" ;
					}
				}
			}
		}

		/// <summary>
		/// Same "1"/"0" flag storage: DBNull or 0 reads false, any other integer reads true.
		/// </summary>
		internal bool DataSyncUseStat
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.DataSyncUseStat );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (Convert.ToInt32( val ) == 0) )
						return false ;
					
					return true ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.DataSyncUseStat );
					if( value == true )
					{
						row[ SyncConst.DataSrvConfig.Value ] = "1" ;
					}
					else
					{
						row[ SyncConst.DataSrvConfig.Value ] = "0" ;
					}
				}
			}
		}

		/// <summary>
		/// Stored as text produced by DateTimeHelper.ToLogDate and parsed back with LogToDate. A
		/// DBNull cell reads as a DateTime of zero ticks, DateTime.MinValue, which compares earlier
		/// than any real time.
		/// </summary>
		internal DateTime ArcOperLastTime
		{
			get
			{
				DataRow lastRow = null ;
				object ret = null ;
				lock( dataServerConfig )
				{
					lastRow = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcLastOperTime );
					ret = lastRow[ SyncConst.DataSrvConfig.Value ];
					if( ret is System.DBNull )
						return new DateTime(0);
					else
						return DateTimeHelper.LogToDate( (string)ret ) ;
				}
			}
			set
			{
				DataRow lastRow = null ;
				lock( dataServerConfig )
				{
					lastRow = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcLastOperTime );
					lastRow[ SyncConst.DataSrvConfig.Value ] = DateTimeHelper.ToLogDate( value ) ;
				}
			}
		}

		/// <summary>
		/// Builds a ScheduleParam from five separate rows inside one lock, so every field comes
		/// from the same snapshot of the table. Each field has its own fallback for DBNull. Both
		/// times fall back to DateTime.Now at the moment of reading, the start day and period value
		/// fall back to 1, and the period type falls back to PeriodType.Day.
		/// </summary>
		internal ScheduleParam ArcScheduleParam
		{
			get
			{
				ScheduleParam schedParam ;
				DataRow row = null ;
				object val = null ;
				lock( dataServerConfig )
				{
					row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcDayStartFrom );
					val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull  )
						schedParam.DayStartFrom = DateTime.Now ;
					else
						schedParam.DayStartFrom = DateTimeHelper.LogToDate( (string)val );

					row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcStartAtTime );
					val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull  )
						schedParam.StartAtTime = DateTime.Now ;
					else
						schedParam.StartAtTime = DateTimeHelper.LogToDate( (string)val );

					row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcStartAtDay );
					val = row[ SyncConst.DataSrvConfig.Value ];
					// Convert.ToByte throws if the stored number is outside 0 to 255. The period
					// value below follows the same rule.
					if( val is System.DBNull  )
						schedParam.StartAtDay = 1 ;
					else
						schedParam.StartAtDay = Convert.ToByte( val );

					row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcPeriodType );
					val = row[ SyncConst.DataSrvConfig.Value ];
					// The stored integer is cast straight to PeriodType. A cast to an enum accepts
					// a number that has no named member, so such a value passes through unchecked.
					if( val is System.DBNull  )
						schedParam.PeriodTp = PeriodType.Day;
					else
						schedParam.PeriodTp = (PeriodType)Convert.ToInt32( val );
					
					row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcPeriodVal );
					val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull  )
						schedParam.PeriodVal = 1 ;
					else
						schedParam.PeriodVal = Convert.ToByte( val );
				}

				return schedParam ;
			}
			// Writes all five rows under one lock. Dates are stored in log format, and the
			// numbers, including the enum's integer value, are stored as decimal text. All five
			// rows must already exist.
			set
			{
				DataRow row = null ;

				lock( dataServerConfig )
				{
					row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcDayStartFrom );
					row[ SyncConst.DataSrvConfig.Value ] = DateTimeHelper.ToLogDate( value.DayStartFrom );
					row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcStartAtTime );
					row[ SyncConst.DataSrvConfig.Value ] = DateTimeHelper.ToLogDate( value.StartAtTime );
					row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcStartAtDay );
					row[ SyncConst.DataSrvConfig.Value ] = value.StartAtDay.ToString();
					row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcPeriodType );
					row[ SyncConst.DataSrvConfig.Value ] = ((int)value.PeriodTp).ToString();
					row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcPeriodVal );
					row[ SyncConst.DataSrvConfig.Value ] = value.PeriodVal.ToString();
				}
			}
		}

		/// <summary>
		/// Always 0; no stored value is read.
		/// </summary>
		internal int PrimarySaleAreaID
		{
			get
			{
				return 0 ;
			} 
		}

		/// <summary>
		/// Read from the sales-area client table rather than the main server table. Spaces are
		/// trimmed only on read, so the setter keeps any surrounding spaces in storage.
		/// </summary>
		internal string SalesArea
		{
			get
			{
				lock( sareaClntConfig )
				{
					DataRow row = sareaClntConfig.Rows.Find( SyncConst.SAreaClientConfig.SAreaID );
					object val = row[ SyncConst.SAreaClientConfig.Value ];
					if( val is System.DBNull  )
						return "" ;

					return ((string)val).Trim() ;
				}
			}
			set
			{
				lock( sareaClntConfig )
				{
					DataRow row = sareaClntConfig.Rows.Find( SyncConst.SAreaClientConfig.SAreaID );
					row[ SyncConst.SAreaClientConfig.Value ] = value ;
				}
			}
		}


		/// <summary>
		/// ID of the pump profile that the Pump* getters read, or 0 when unset. Those getters call
		/// this while holding the dataPumpConfig lock, so this lock on dataServerConfig is taken
		/// second. Keep that order in any code that needs both locks.
		/// </summary>
		internal int CurPumpProfileID
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.DataPumpProfileID );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull  )
						return 0 ;
					
					return Convert.ToInt32( val );
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.DataPumpProfileID );
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// Sync profile counterpart of CurPumpProfileID, returning 0 when the cell is DBNull.
		/// </summary>
		internal int CurSyncProfileID
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.DataSyncProfileID );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return 0 ;
					
					return Convert.ToInt32( val );
				}
			}

			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.DataSyncProfileID );
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

	
		/// <summary>
		/// Must run before any instance property that reads the tables. It starts a fresh parameter
		/// Hashtable, refuses to continue without a settings file, reopens the database connection
		/// and reloads every table. Calling it again therefore discards any in-memory edits that
		/// have not been saved.
		/// </summary>
		internal void LoadSettings()
		{			
			// The new Hashtable is assigned before the lock is taken. A caller still holding the
			// old instance, for example one obtained through LocalDBParam, does not see the values
			// loaded here.
			this.localBaseConfig = new Hashtable() ; 
			string msg ;
			// Without a settings file, loading stops with an MPDataServerException whose message
			// includes the expected path. At that point only the parameter Hashtable has been
			// replaced.
			if( false == FileSettings.IsSettingsExist() )
			{
				msg = String.Format( CultureStrings.ConfigFileNotFound, FileSettings.SettingsPath );
				throw new MPDataServerException( msg );
			}
			lock( localBaseConfig )
			{
				// The database type is read without a default. The other parameters default to
				// empty text for location, name, login and password, "0" for the connect wait, and
				// "100" for the pool size.
				this.localBaseConfig[ DBConst.dbType ] = FileSettings.GetString( DBConst.dbType ) ;
                this.localBaseConfig[DBConst.srvLocation] = FileSettings.GetString(DBConst.srvLocation, "");
                this.localBaseConfig[DBConst.dbName] = FileSettings.GetString(DBConst.dbName, "");
                this.localBaseConfig[DBConst.login] = FileSettings.GetString(DBConst.login, "");
                this.localBaseConfig[DBConst.psw] = FileSettings.GetString(DBConst.psw, "");
                this.localBaseConfig[DBConst.waitBeforeConnect] = FileSettings.GetString(DBConst.waitBeforeConnect, "0");
                this.localBaseConfig[DBConst.maxPoolSize] = FileSettings.GetString(DBConst.maxPoolSize, "100");				
			}

			lock( this.baseMediator )
			{
				// открытие соединения с БД
				if( this.baseMediator.IsOpened() )
					this.baseMediator.Close();
				// Any open connection is closed first so the reload works on a new connection.
				// Open must come before the GetDir calls that follow.
				this.baseMediator.Open( null, false, false ) ;
				
				this.scheduledClients = this.baseMediator.GetDir( SyncConst.ScheduledClients.TableName, "", SyncConst.ScheduledClients.Priority, "", false );
				// чтение директорий
				this.dataServerConfig = this.baseMediator.GetDir( SyncConst.DataSrvConfig.TableName );
				this.dataSyncServerConfig = this.baseMediator.GetDir( SyncConst.DataSyncServerConfig.TableName );
				this.dataPumpConfig = this.baseMediator.GetDir( SyncConst.DataPumpConfig.TableName );
				this.sareaMgrPumpConfig = this.baseMediator.GetDir( SyncConst.SAreaMgrPumpConfig.TableName );
				this.processingPumpConfig = this.baseMediator.GetDir( SyncConst.ProcessingPumpConfig.TableName );
				this.dataSyncClntConfig = this.baseMediator.GetDir( SyncConst.DataSyncClients.TableName );
				this.sareaClntConfig = this.baseMediator.GetDir( SyncConst.SAreaClientConfig.TableName );

				this.dataSyncProfile = this.baseMediator.GetDir( SyncConst.SyncProfile.TableName, "", SyncConst.SyncProfile.ProfileID, "", false );
				this.dataPumpProfile = this.baseMediator.GetDir( SyncConst.PumpProfile.TableName, "", SyncConst.PumpProfile.ProfileID, "", false );
				
				// The action and action-field tables are read with the condition <delete flag>=0
				// passed in the filter position.
				this.saMgrAction = this.baseMediator.GetDir( SyncConst.SAMgrAction.TableName, SyncConst.DelFlagField + "=0", SyncConst.SAMgrAction.ActionID, "", false );				
				this.saMgrActionFields = this.baseMediator.GetDir( SyncConst.SAMgrActionFields.TableName, SyncConst.DelFlagField + "=0", "", "", false );				
				// Runs last because it reads the mail rows from the newly loaded dataServerConfig.
				// It may also add a missing repeat-time row to that table.
				this.MakeMailConfigFile();
			}
		}

		/// <summary>
		/// The getter hands out a copy, so callers can change it without touching the held table.
		/// The setter stores the caller's table itself, and SaveSettings later writes whichever
		/// table is held at that time.
		/// </summary>
		internal DataTable ScheduledClients
		{
			get
			{
				return this.scheduledClients.Copy() ;
			}
			set
			{
				this.scheduledClients = value ;
			}
		}

		/// <summary>
		/// Turns each scheduled row into a RemoteClient. The entry name, connection parameter and
		/// channel type must all be non-null text, and the channel type must name a ChannelType
		/// member in any letter case. Otherwise the cast or Enum.Parse throws and no list is
		/// returned.
		/// </summary>
		internal ArrayList ScheduledClientsList
		{
			get
			{
				ArrayList clientsList = new ArrayList() ;
				lock( this.scheduledClients )
				{					
					foreach( DataRow rec in this.scheduledClients.Rows )
					{
						RemoteClient client = new RemoteClient() ;
						client.entryName = (string)rec[ SyncConst.ScheduledClients.EntryName ] ;
						client.connParam = (string)rec[ SyncConst.ScheduledClients.ConnParam ] ;
						client.channelType = (ChannelType)Enum.Parse( typeof(ChannelType), (string)rec[SyncConst.ScheduledClients.ChannelType], true ) ;
						
						clientsList.Add( client ) ;
					}
				}
				return clientsList ; 
			}
		}

		/// <summary>
		/// Shortcut that always saves inside a transaction.
		/// </summary>
		internal void SaveSettings()
		{
			SaveSettings( true ) ;
		}

		/// <summary>
		/// Writes the local connection parameters to the settings file first, then sends every held
		/// table to the database. The file step runs outside the transaction, so a later database
		/// failure leaves the file already changed. Pass false when the caller already controls a
		/// transaction on the mediator.
		/// </summary>
		internal void SaveSettings( bool saveInTransaction )
		{
			lock( this.localBaseConfig )
			{
				FileSettings.SetParameter( DBConst.dbType, (string)this.localBaseConfig[DBConst.dbType], false, "" );
				FileSettings.SetParameter( DBConst.srvLocation, (string)this.localBaseConfig[DBConst.srvLocation], false, "" ) ;
				FileSettings.SetParameter( DBConst.dbName, (string)this.localBaseConfig[DBConst.dbName], false, "" ) ;
				FileSettings.SetParameter( DBConst.login, (string)this.localBaseConfig[DBConst.login], false, ""  ) ;
				// Only the password is written with the third argument set to true; every other
				// parameter passes false.
				FileSettings.SetParameter( DBConst.psw, (string)this.localBaseConfig[DBConst.psw], true, "" ) ;
                FileSettings.SetParameter(DBConst.waitBeforeConnect, (string)this.localBaseConfig[DBConst.waitBeforeConnect], false, "");
                FileSettings.SetParameter(DBConst.maxPoolSize, (string)this.localBaseConfig[DBConst.maxPoolSize], false, "");
			}	

			lock( this.baseMediator )
			{
				try
				{
					if( saveInTransaction )
						this.baseMediator.BeginTransaction() ;
					
					this.baseMediator.UpdateDir( this.dataServerConfig );
					this.baseMediator.UpdateDir( this.dataSyncServerConfig );
					this.baseMediator.UpdateDir( this.dataPumpConfig );
					this.baseMediator.UpdateDir( this.sareaMgrPumpConfig );
					this.baseMediator.UpdateDir( this.processingPumpConfig );
					this.baseMediator.UpdateDir( this.dataSyncClntConfig ) ;
					this.baseMediator.UpdateDir( this.sareaClntConfig );
					
					// Scheduled clients are replaced as a whole. The database table is emptied and
					// then refilled from the in-memory table, so rows removed in memory disappear
					// from the database.
					this.baseMediator.ClearDir( SyncConst.ScheduledClients.TableName, true );
					this.baseMediator.UpdateDir( this.scheduledClients ) ;
					
					// The commit happens before the mail file is rebuilt, so the file reflects the
					// values just saved.
					if( saveInTransaction )
						this.baseMediator.EndTransaction( true ) ;

					this.MakeMailConfigFile() ;
				}
				catch
				{
					// If this call opened the transaction, any failure ends it with false; the
					// original exception is then rethrown unchanged.
					if( saveInTransaction )
						this.baseMediator.EndTransaction( false ) ;
					throw ;
				}
			}			
		}

		/// <summary>
		/// Read-only here; SaveSyncStartType writes it. DBNull or empty text reads as Reset. Any
		/// other text must name a SyncStartType member in any letter case, or Enum.Parse throws.
		/// </summary>
		internal SyncStartType SyncStartType
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncStartType );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (((string)val).Length == 0) )
						return SyncStartType.Reset ;
					else
						return (SyncStartType)Enum.Parse( typeof(SyncStartType), (string)val, true ) ;
				}
			}
		}

		/// <summary>
		/// Stored as the enum member name. DBNull or empty text reads as FromServer, and other
		/// names are parsed ignoring case.
		/// </summary>
		internal ClientsSyncType ClntSyncType
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ClientsSyncType );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (((string)val).Length == 0) )
						return ClientsSyncType.FromServer ;
					else
						return (ClientsSyncType)Enum.Parse( typeof(ClientsSyncType), (string)val, true ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ClientsSyncType );					
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// Returns the schedule text as stored; DBNull and empty both read as an empty string.
		/// </summary>
		internal string ClntSyncSchedule
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ClientsSyncSchedule );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (((string)val).Length == 0) )
						return "" ;
					else
						return Convert.ToString( val ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ClientsSyncSchedule );					
					row[ SyncConst.DataSrvConfig.Value ] = value ;
				}
			}
		}

		/// <summary>
		/// DBNull or empty text reads as false, "0" reads as false, and any other integer reads as
		/// true. The setter writes "1" or "0".
		/// </summary>
		internal bool ClntUseSyncPeriod
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ClientUseSyncPeriod );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (((string)val).Length == 0) )
						return false ;
					else if( Convert.ToInt32( val ) == 0 )
                        return false;
                    else
                        return true;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ClientUseSyncPeriod );					
					if( value == true )
						row[ SyncConst.DataSrvConfig.Value ] = "1" ;						
					else
						row[ SyncConst.DataSrvConfig.Value ] = "0" ;						
				}
			}
		}
		
		/// <summary>
		/// The default of 60 applies only to DBNull. An empty string reaches Convert.ToInt32, which
		/// throws a FormatException.
		/// </summary>
		internal int ClntSyncPeriod
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ClientSyncPeriod );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return 60 ;
					
					return Convert.ToInt32( val );
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ClientSyncPeriod );
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString();
				}
			}
		}

		/// <summary>
		/// Returns the shared mediator itself. Code that uses it alongside this class should lock
		/// it the way the members here do.
		/// </summary>
		internal IMPDataBase DBAccessor
		{
			get
			{
				return this.baseMediator;
			}
		}

		/// <summary>
		/// The cell is cast straight to string and parsed in base 10, so the row must hold digits.
		/// DBNull makes the cast throw, and there is no default.
		/// </summary>
		internal int ClientsPort
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncPort );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					return Convert.ToInt32( val, 10 ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncPort );
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// Same strict parsing as ClientsPort, with no default.
		/// </summary>
		internal int ScheduledClientsPort
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ScheduleSyncPort );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					return Convert.ToInt32( val, 10 ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ScheduleSyncPort );
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// DBNull or empty text reads as Dump; any other text is parsed as a member name ignoring
		/// case.
		/// </summary>
		internal SysLogSendType SysLogSendType
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SysLogSendType );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (((string)val).Length == 0) )
						return SysLogSendType.Dump ;
					return (SysLogSendType)Enum.Parse( typeof(SysLogSendType), (string)val, true ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SysLogSendType );
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// Same strict base-10 parsing as the other port properties.
		/// </summary>
		internal int NotifyPort
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.NotifyPort );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					return Convert.ToInt32( val, 10 ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.NotifyPort );
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// DBNull or empty text reads as MSSql. PumpDBParam uses this value to choose between
		/// separate connection fields and a full connection string.
		/// </summary>
		internal DBType PumpSourceType
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpSourceType );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (((string)val).Length == 0) )
						return DBType.MSSql ;
					else
						return (DBType)Enum.Parse( typeof(DBType), (string)val, true ) ;
				}
			}
			set
			{
				DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpSourceType );					
				row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
			}
		}

		/// <summary>
		/// DBNull or empty text reads as Shares.
		/// </summary>
		internal ChannelType PumpChannelType
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpChannelType );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (((string)val).Length == 0) )
						return ChannelType.Shares ;
					else
						return (ChannelType)Enum.Parse( typeof(ChannelType), (string)val, true ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpChannelType );					
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// The cell is cast to string without a DBNull check, so DBNull here makes the cast throw
		/// an InvalidCastException.
		/// </summary>
		internal string PumpDSLocation
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpDSLocation );
					return (string)row[ SyncConst.DataSrvConfig.Value ] ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpDSLocation );					
					row[ SyncConst.DataSrvConfig.Value ] = value ;
				}
			}
		}
		
		/// <summary>
		/// DBNull reads as an empty string. PumpDBParam uses this for every source type except
		/// MsSqlSQLConnection; the name and login below follow the same rule.
		/// </summary>
		internal string PumpDBServerLocation
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpDBServerLocation );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return "" ;
					else
						return (string)val ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpDBServerLocation );					
					row[ SyncConst.DataSrvConfig.Value ] = value ;
				}
			}
		}

		internal string PumpDBName
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpDBName );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return "" ;
					else
						return (string)val ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpDBName );					
					row[ SyncConst.DataSrvConfig.Value ] = value ;
				}
			}
		}

		internal string PumpDBLogin
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpDBLogin );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return "" ;
					else
						return (string)val ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpDBLogin );					
					row[ SyncConst.DataSrvConfig.Value ] = value ;
				}
			}
		}
        
        /// <summary>
        /// Unlike most properties here, this one works when the row is missing. The getter then
        /// returns an empty string, and the setter creates the row with only the key and value set,
        /// so a table that lacks this key keeps working.
        /// </summary>
        internal string PumpDBConnectionString
        {
            get
            {
                lock (dataServerConfig)
                {
                    DataRow row = dataServerConfig.Rows.Find(SyncConst.DataSrvConfig.PumpDBConnectionString);
                    if (row == null)
                        return "";
                    
                    object val = row[SyncConst.DataSrvConfig.Value];
                    if (val is System.DBNull)
                        return "";
                    else
                        return (string)val;
                }
            }
            set
            {
                lock (dataServerConfig)
                {
                    DataRow row = dataServerConfig.Rows.Find(SyncConst.DataSrvConfig.PumpDBConnectionString);
                    if (row == null) {
                        row = dataServerConfig.NewRow() ;
                        row[SyncConst.DataSrvConfig.Key] = SyncConst.DataSrvConfig.PumpDBConnectionString ;
                        dataServerConfig.Rows.Add( row ) ;
                    }

                    row[SyncConst.DataSrvConfig.Value] = value;
                }
            }
        }

		/// <summary>
		/// Stored in the form produced by Crypt.CryptValue and turned back with UncryptValue on
		/// every read, with a new Crypt created for each call. DBNull reads as an empty string
		/// without any decryption.
		/// </summary>
		internal string PumpDBPassword
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpDBPsw );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return "" ;

					Crypt crypt = new Crypt() ;
					return crypt.UncryptValue( (string)val ) ; 
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					Crypt crypt = new Crypt() ;
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpDBPsw );					
					row[ SyncConst.DataSrvConfig.Value ] = crypt.CryptValue( value ) ;
				}
			}
		}
		
		/// <summary>
		/// DBNull reads as an empty string.
		/// </summary>
		internal string PumpMask
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpMask );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return "" ;
					
					return (string)val;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpMask );					
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// DBNull or empty text reads as PumpUpdateType.Reset.
		/// </summary>
		internal PumpUpdateType PumpDirUpdateType
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpDirUpdateType );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (((string)val).Length == 0) )
						return PumpUpdateType.Reset ;
					else
						return (PumpUpdateType)Enum.Parse( typeof(PumpUpdateType), (string)val, true ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpDirUpdateType );					
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// Uses the same encrypted storage as PumpDBPassword.
		/// </summary>
		internal string LockPassword
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.LockPassword );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return "" ;

					Crypt crypt = new Crypt() ;
					return crypt.UncryptValue( (string)val ) ; 
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					Crypt crypt = new Crypt() ;
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.LockPassword );					
					row[ SyncConst.DataSrvConfig.Value ] = crypt.CryptValue( value ) ;
				}
			}
		}

		/// <summary>
		/// Defaults to 5 when the cell is DBNull or holds only whitespace. Otherwise the trimmed
		/// text is parsed in base 10, so " 8 " reads as 8.
		/// </summary>
		internal int MaxDBConnection
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.MaxDBConn );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return 5 ;
					string strVal = (string)row[ SyncConst.DataSrvConfig.Value ];
					strVal = strVal.Trim();
					if( strVal.Length == 0 )
						return 5 ;
					return Convert.ToInt32( strVal, 10 ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.MaxDBConn );					
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// Bit 0x1 of the shared SyncFlags integer. UsePump, SendMail, UseSAreaMgrPump and
		/// UseSAreaMgr use bits 0x2, 0x4, 0x8 and 0x10 of the same row. The row must hold decimal
		/// digits, since DBNull or empty text throws.
		/// </summary>
		internal bool UseSync
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncFlags );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					if( (Convert.ToInt32( val, 10 ) & 0x1) == 0 )
						return false  ;
					
					return true ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncFlags );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					// The whole flags value is read, changed and written back under the lock, so
					// the other bits keep their values. To clear the bit, the code ORs it in and
					// then XORs it out: flags 7 gives (7|1)^1 = 6, and flags 6 also gives 6.
					int flags = Convert.ToInt32( val, 10 );
					if( value ) 
						flags |= 0x1 ;
					else
						flags = ( flags | 0x1 ) ^ 0x1 ;
					row[ SyncConst.DataSrvConfig.Value ] = flags.ToString() ;
				}
			}
		}

		/// <summary>
		/// Bit 0x2: a stored "3" has it set, while "5" does not.
		/// </summary>
		internal bool UsePump
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncFlags );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					if( (Convert.ToInt32( val, 10 ) & 0x2) == 0 )
						return false  ;
					
					return true ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncFlags );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					int flags = Convert.ToInt32( val, 10 );
					if( value ) 
						flags |= 0x2 ;
					else
						flags = ( flags | 0x2 ) ^ 0x2 ;
					row[ SyncConst.DataSrvConfig.Value ] = flags.ToString() ;
				}
			}
		}

		/// <summary>
		/// Bit 0x4: a stored "4" reads true here and false for both UseSync and UsePump.
		/// </summary>
		internal bool SendMail
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncFlags );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					if( (Convert.ToInt32( val, 10 ) & 0x4) == 0 )
						return false  ;
					
					return true ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncFlags );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					int flags = Convert.ToInt32( val, 10 );
					if( value ) 
						flags |= 0x4 ;
					else
						flags = ( flags | 0x4 ) ^ 0x4 ;
					row[ SyncConst.DataSrvConfig.Value ] = flags.ToString() ;
				}
			}
		}

		/// <summary>
		/// Bit 0x8: a stored "12" reads true here and also true for SendMail, because 12 contains
		/// both 8 and 4.
		/// </summary>
		internal bool UseSAreaMgrPump
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncFlags );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					if( (Convert.ToInt32( val, 10 ) & 0x8) == 0 )
						return false  ;
					
					return true ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncFlags );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					int flags = Convert.ToInt32( val, 10 );
					if( value ) 
						flags |= 0x8 ;
					else
						flags = ( flags | 0x8 ) ^ 0x8 ;
					row[ SyncConst.DataSrvConfig.Value ] = flags.ToString() ;
				}
			}
		}

		/// <summary>
		/// Bit 0x10, which is 16: a stored "16" sets only this flag among the five.
		/// </summary>
		internal bool UseSAreaMgr
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncFlags );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					if( (Convert.ToInt32( val, 10 ) & 0x10) == 0 )
						return false  ;
					
					return true ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncFlags );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					int flags = Convert.ToInt32( val, 10 );
					if( value ) 
						flags |= 0x10 ;
					else
						flags = ( flags | 0x10 ) ^ 0x10 ;
					row[ SyncConst.DataSrvConfig.Value ] = flags.ToString() ;
				}
			}
		}

		/// <summary>
		/// Unlike the sync-block flags, only a value greater than zero counts as true, so a stored
		/// "-1" reads as false. DBNull also reads as false.
		/// </summary>
		internal bool MakeArchive
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcBeforeDel );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return false  ;
					else if( Convert.ToInt32( val ) > 0 )
						return true ;
					else
						return false ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcBeforeDel );
					if( value == true )
						row[ SyncConst.DataSrvConfig.Value ] = "1" ;
					else
						row[ SyncConst.DataSrvConfig.Value ] = "0" ;
				}
			}
		}

		/// <summary>
		/// Same rule as MakeArchive: only values above zero read as true.
		/// </summary>
		internal bool ClearIgnoredDirs
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ClearIgnoredDirs );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return false  ;
					else if( Convert.ToInt32( val ) > 0 )
						return true ;
					else
						return false ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ClearIgnoredDirs );
					if( value == true )
						row[ SyncConst.DataSrvConfig.Value ] = "1" ;
					else
						row[ SyncConst.DataSrvConfig.Value ] = "0" ;
				}
			}
		}

		/// <summary>
		/// Number of days as base-10 text, with no default. It is also the fallback for
		/// SalesClearPeriod.
		/// </summary>
		internal int LogClearPeriod
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.LogClearDays );
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					return Convert.ToInt32( val, 10 ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.LogClearDays );
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// A missing row reads as 1.
		/// </summary>
		internal int PostPonedRecClearPeriod
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PostPonedRecClearDays );
					if( row == null )
						return 1 ;
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					return Convert.ToInt32( val, 10 ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PostPonedRecClearDays );
					if( row == null )
					{
						// A missing row is added from an object array of key then value. This
						// depends on those being the table's first two columns, in that order.
						dataServerConfig.Rows.Add(
							new object[]{ SyncConst.DataSrvConfig.PostPonedRecClearDays,
											value.ToString() } ) ;
					}
					else
						row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// A missing row falls back to LogClearPeriod. Taking the same table lock again inside that
		/// call is allowed, because a Monitor lock can be re-entered on one thread.
		/// </summary>
		internal int SalesClearPeriod
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SalesClearDays );
					if( row == null )
						return this.LogClearPeriod ;
					string val = (string)row[ SyncConst.DataSrvConfig.Value ];
					return Convert.ToInt32( val, 10 ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SalesClearDays );
					if( row == null )
					{
						// A missing row is built through NewRow with named columns, so, unlike
						// PostPonedRecClearPeriod, this does not depend on column order.
						row = dataServerConfig.NewRow() ;
						row[ SyncConst.DataSrvConfig.Key ] = SyncConst.DataSrvConfig.SalesClearDays ;
						row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
						dataServerConfig.Rows.Add( row ) ;
					}
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// DBNull reads as an empty string here and in ArcName.
		/// </summary>
		internal string ArcPath
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcPath );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return "";
					else
						return (string)val ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcPath );					
					row[ SyncConst.DataSrvConfig.Value ] = value ;
				}
			}
		}

		internal string ArcName
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcName );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return "";
					else
						return (string)val ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.ArcName );					
					row[ SyncConst.DataSrvConfig.Value ] = value ;
				}
			}
		}

		/// <summary>
		/// DBNull reads as an empty string. MakeMailConfigFile copies this value and the two
		/// address values below into the settings file whenever settings are loaded or saved.
		/// </summary>
		internal string SMTPSrv
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SmtpSrv );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return "";
					else
						return (string)val ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SmtpSrv );					
					row[ SyncConst.DataSrvConfig.Value ] = value ;
				}
			}
		}

		internal string EMailAddressTo
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.EmailTo );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return "";
					else
						return (string)val ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.EmailTo );					
					row[ SyncConst.DataSrvConfig.Value ] = value ;
				}
			}
		}

		internal string EMailAddressFrom
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.EmailFrom );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return "";
					else
						return (string)val ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.EmailFrom );					
					row[ SyncConst.DataSrvConfig.Value ] = value ;
				}
			}
		}
		/// <summary>
		/// Defaults to 60 when the cell is DBNull or empty text. The setter rejects negative values
		/// with ArgumentOutOfRangeException before taking the lock, so 0 is the smallest value
		/// accepted.
		/// </summary>
		internal int EMailMessageRepeatTime
		{
			get
			{				
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.EmailMessageRepeatTime );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if ( val is System.DBNull || val.ToString() == "" )
						return 60 ;
					return Convert.ToInt32( val ) ;
				}
			}
			set
			{
				if( value < 0 )
					throw new ArgumentOutOfRangeException("value of EMailMessageRepeatTime") ;
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.EmailMessageRepeatTime );					
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}
		
		/// <summary>
		/// Stored in the data-sync clients table under the wait-updates key. The cell is cast to
		/// string before conversion, so any other non-null type throws. DBNull and "0" read as
		/// false, and any other integer reads as true.
		/// </summary>
		internal bool SyncBlockClients
		{
			get
			{
				lock( dataSyncClntConfig )
				{
					DataRow row = dataSyncClntConfig.Rows.Find( SyncConst.DataSyncClients.WaitUpdates );
					object val = row[ SyncConst.DataSyncClients.Value ];
					if( val is System.DBNull  )
						return false ;
					if( Convert.ToInt32( (string)val ) == 0 )
						return false ;
					return true;
				}
			}
			set
			{
				lock( dataSyncClntConfig )
				{
					DataRow row = dataSyncClntConfig.Rows.Find( SyncConst.DataSyncClients.WaitUpdates );
					if( value == true )
					{
						row[ SyncConst.DataSyncClients.Value ] = "1" ;
					}
					else
					{
						row[ SyncConst.DataSyncClients.Value ] = "0" ;
					}
				}
			}
		}
	
		/// <summary>
		/// Returns the live Hashtable, not a copy, so changes made through it are what SaveSettings
		/// writes to the file. LoadSettings swaps in a new instance, so a reference kept across a
		/// reload points to the older values.
		/// </summary>
		internal Hashtable LocalDBParam
		{
			get
			{
				return this.localBaseConfig ;
			}
		}

		/// <summary>
		/// Returned and replaced by reference, unlike ScheduledClients. Edits made through the
		/// returned table are what SaveSAreaMgrActions writes; SAMgrActionFields works the same
		/// way.
		/// </summary>
		internal DataTable SAMgrAction
		{
			get
			{
				return this.saMgrAction ;
			}
			set
			{				
				this.saMgrAction = value ;
			}
		}

		internal DataTable SAMgrActionFields
		{
			get
			{
				return this.saMgrActionFields ;
			}
			set
			{				
				this.saMgrActionFields = value ;
			}
		}

		/// <summary>
		/// Builds a new parameter set on each call. For MsSqlSQLConnection it fills only the type
		/// and the full connection string. For every other type it fills the four separate fields
		/// and no full connection string. The password placed here is the decrypted form.
		/// </summary>
		internal Hashtable PumpDBParam
		{
			get
			{
				Hashtable ret = new Hashtable() ;
				ret[ DBConst.dbType ] = this.PumpSourceType.ToString() ;
				if( this.PumpSourceType != DBType.MsSqlSQLConnection )
				{
					ret[ DBConst.srvLocation ] = this.PumpDBServerLocation ;
					ret[ DBConst.dbName ] = this.PumpDBName ;
					ret[ DBConst.login ] = this.PumpDBLogin ;
					ret[ DBConst.psw ] = this.PumpDBPassword ;
				}
				else
					ret[ DBConst.fullConnection ] = this.PumpDBConnectionString ;
				
				return ret ;
			}
		}
	
		/// <summary>
		/// Parsed from the stored name in any letter case; Enum.Parse throws if the name is absent
		/// or unknown.
		/// </summary>
		internal DBType LocalDBType
		{
			get
			{
				lock( this.localBaseConfig )
				{
	                return (DBType)Enum.Parse 
	                    ( typeof(DBType), 
						  (string)this.localBaseConfig[ DBConst.dbType ],
						  true 
						) ;
				}
			}
			set
			{				
				lock( this.localBaseConfig )
				{
	                this.localBaseConfig[DBConst.dbType] = value.ToString();
				}
			}
		}

		internal string LocalDBLogin
		{
			get
			{
				lock( this.localBaseConfig )
				{
	                return (string)this.localBaseConfig[DBConst.login];
				}
			}
			set
			{				
				lock( this.localBaseConfig )
				{
	                this.localBaseConfig[DBConst.login] = value;
				}
			}
		}

		/// <summary>
		/// Returns 100 only when the key is absent. LoadSettings always stores the key, so the
		/// default mainly matters before loading. The setter either overwrites the key or adds it.
		/// </summary>
		internal Int32 LocalDBMaxPoolSize
		{
			get
			{
				lock( this.localBaseConfig )
				{
	                if (this.localBaseConfig.ContainsKey(DBConst.maxPoolSize))
	                    return Convert.ToInt32((string)this.localBaseConfig[DBConst.maxPoolSize]);
					else
						return 100 ;
				}
			}
			set
			{		
				lock( this.localBaseConfig )
				{
	                if (this.localBaseConfig.ContainsKey(DBConst.maxPoolSize))				
	                    this.localBaseConfig[DBConst.maxPoolSize] = value.ToString() ;
	                else				
	                    this.localBaseConfig.Add( DBConst.maxPoolSize,
	                                              value.ToString() );                
				}
			}
		}

		internal string LocalDBPassword
		{
			get
			{
				lock( this.localBaseConfig )
				{
	                return (string)this.localBaseConfig[DBConst.psw];
				}
			}
			set
			{				
				lock( this.localBaseConfig )
				{
	                this.localBaseConfig[DBConst.psw] = value;
				}
			}
		}

		internal string LocalDBServerLocation
		{
			get
			{				
				lock( this.localBaseConfig )
				{
	                return (string)this.localBaseConfig[DBConst.srvLocation];
				}
			}
			set
			{				
				lock( this.localBaseConfig )
				{
	                this.localBaseConfig[DBConst.srvLocation] = value;
				}
			}
		}

		internal string LocalDBName
		{
			get
			{				
				lock( this.localBaseConfig )
				{
	                return (string)this.localBaseConfig[DBConst.dbName];
				}
			}
			set
			{				
				lock( this.localBaseConfig )
				{
	                this.localBaseConfig[DBConst.dbName] = value;
				}
			}
		}

		/// <summary>
		/// Convert.ToUInt16 on the stored object gives 0 for a null entry and throws for text that
		/// is not a number or is above 65535.
		/// </summary>
		internal UInt16 LocalDBWaitConnect
		{
			get
			{				
				lock( this.localBaseConfig )
				{
	                return Convert.ToUInt16(this.localBaseConfig[DBConst.waitBeforeConnect]);
				}
			}
			set
			{				
				lock( this.localBaseConfig )
				{
	                this.localBaseConfig[DBConst.waitBeforeConnect] = value.ToString();
				}
			}
		}

		/// <summary>
		/// Returns a copy, so caller edits do not reach the original table that the SyncParam
		/// getter reads. DataPumpProfile does the same for PumpParam.
		/// </summary>
		internal DataTable DataSyncProfile
		{
			get
			{
				return dataSyncProfile.Copy() ; 
			}
		}

		internal DataTable DataPumpProfile
		{
			get
			{
				return dataPumpProfile.Copy() ; 
			}
		}

		/// <summary>
		/// Builds a display table with one row per key and profile, covering six keys for every
		/// profile in dataSyncProfile. Ping time, reply timeout, error blocking time and time delta
		/// are stored in milliseconds and shown as whole seconds. Both packet sizes are copied
		/// unchanged. Every key except the binary packet size must exist for each profile, because
		/// the first Select result is indexed without a check.
		/// </summary>
		internal DataTable SyncParam
		{
			get
			{
				// формирует текущую таблицу параметров синхронизации из таблицы профилей
				lock( dataSyncServerConfig )
				{

					DataTable dataSyncParamTbl = new DataTable( dataSyncServerConfig.TableName ) ;
					// описание выбранной таблицы параметров синхронизации
					dataSyncParamTbl.Columns.Add( 
						SyncConst.DataSyncServerConfig.Description, typeof( System.String ) ) ;
					dataSyncParamTbl.Columns.Add( 
						SyncConst.DataSyncServerConfig.Value, typeof( System.String ) ) ;
					dataSyncParamTbl.Columns.Add( 
						SyncConst.DataSyncServerConfig.Key, typeof( System.String ) ) ;
					dataSyncParamTbl.Columns.Add( 
						SyncConst.DataSyncServerConfig.ProfileID, typeof( System.Int32 ) ) ;
					// Key plus profile ID form the primary key, so one table can hold the same
					// keys for several profiles.
					dataSyncParamTbl.PrimaryKey = new DataColumn[] 
					{ dataSyncParamTbl.Columns[SyncConst.DataSyncServerConfig.Key], 
					  dataSyncParamTbl.Columns[SyncConst.DataSyncServerConfig.ProfileID] } ;
					
					// выделение строк на основании текущего профиля
					DataRow[] selSettingsRows = null ;
					DataRow newRow = null ;
					string rowFilter = "" ;
					
					foreach( DataRow rowSettings in dataSyncProfile.Rows )
					{
						// The filter has the form Key='<key>' and ProfileID=<id>. The profile ID
						// is written without quotes, so it must be numeric.
						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataSyncServerConfig.Key,
							SyncConst.DataSyncServerConfig.PingTime,
							SyncConst.DataSyncServerConfig.ProfileID,
							rowSettings[ SyncConst.SyncProfile.ProfileID ] ) ;
						
						selSettingsRows = dataSyncServerConfig.Select( rowFilter ) ;
						newRow = dataSyncParamTbl.NewRow() ;
						newRow[ SyncConst.DataSyncServerConfig.Description ] = CultureStrings.PingParamName ;
						// Integer division turns milliseconds into whole seconds: 30000 becomes
						// 30, and 1500 becomes 1.
						int pingTimeSec = Convert.ToInt32
							( (string)selSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ], 10 ) / 1000 ;
						newRow[ SyncConst.DataSyncServerConfig.Value ] = pingTimeSec.ToString() ;
						newRow[ SyncConst.DataSyncServerConfig.Key ] = 
							selSettingsRows[0][ SyncConst.DataSyncServerConfig.Key ] ;
						newRow[ SyncConst.DataSyncServerConfig.ProfileID ] = 
							selSettingsRows[0][ SyncConst.DataSyncServerConfig.ProfileID ] ;
						dataSyncParamTbl.Rows.Add( newRow ) ;
						// выделение строк на основании текущего профиля
						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataSyncServerConfig.Key,
							SyncConst.DataSyncServerConfig.ReplyTimeout,
							SyncConst.DataSyncServerConfig.ProfileID,
							rowSettings[ SyncConst.SyncProfile.ProfileID ] ) ;
						selSettingsRows = dataSyncServerConfig.Select( rowFilter ) ;
						newRow = dataSyncParamTbl.NewRow() ;
						newRow[ SyncConst.DataSyncServerConfig.Description ] 
							= CultureStrings.ReplyTimeoutParamName ;
						int replyTimeoutSec = Convert.ToInt32
							( (string)selSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ], 10 ) / 1000 ;
						newRow[ SyncConst.DataSyncServerConfig.Value ] = replyTimeoutSec.ToString() ;
						newRow[ SyncConst.DataSyncServerConfig.Key ] = 
							selSettingsRows[0][ SyncConst.DataSyncServerConfig.Key ] ;
						newRow[ SyncConst.DataSyncServerConfig.ProfileID ] = 
							selSettingsRows[0][ SyncConst.DataSyncServerConfig.ProfileID ] ;
						dataSyncParamTbl.Rows.Add( newRow ) ;
						
						// выделение строк на основании текущего профиля
						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataSyncServerConfig.Key,
							SyncConst.DataSyncServerConfig.ErrorBlockingTime,
							SyncConst.DataSyncServerConfig.ProfileID,
							rowSettings[ SyncConst.SyncProfile.ProfileID ] ) ;
						selSettingsRows = dataSyncServerConfig.Select( rowFilter ) ;
						newRow = dataSyncParamTbl.NewRow() ;
						newRow[ SyncConst.DataSyncServerConfig.Description ] = CultureStrings.ClntErrorBlockingTimeParamName ;
						int clntErrorBlockingTimeSec = Convert.ToInt32
							( (string)selSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ], 10 ) / 1000 ;
						newRow[ SyncConst.DataSyncServerConfig.Value ] = clntErrorBlockingTimeSec.ToString() ;
						newRow[ SyncConst.DataSyncServerConfig.Key ] = 
							selSettingsRows[0][ SyncConst.DataSyncServerConfig.Key ] ;
						newRow[ SyncConst.DataSyncServerConfig.ProfileID ] = 
							selSettingsRows[0][ SyncConst.DataSyncServerConfig.ProfileID ] ;
						dataSyncParamTbl.Rows.Add( newRow ) ;

						// выделение строк на основании текущего профиля
						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataSyncServerConfig.Key,
							SyncConst.DataSyncServerConfig.TimeDelta,
							SyncConst.DataSyncServerConfig.ProfileID,
							rowSettings[ SyncConst.SyncProfile.ProfileID ] ) ;
						selSettingsRows = dataSyncServerConfig.Select( rowFilter ) ;
						newRow = dataSyncParamTbl.NewRow() ;
						newRow[ SyncConst.DataSyncServerConfig.Description ] = CultureStrings.TimeDeltaParamName ;
						int timeDeltaSec = Convert.ToInt32
							( (string)selSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ], 10 ) / 1000 ;
						newRow[ SyncConst.DataSyncServerConfig.Value ] = timeDeltaSec.ToString() ;
						newRow[ SyncConst.DataSyncServerConfig.Key ] = 
							selSettingsRows[0][ SyncConst.DataSyncServerConfig.Key ] ;
						newRow[ SyncConst.DataSyncServerConfig.ProfileID ] = 
							selSettingsRows[0][ SyncConst.DataSyncServerConfig.ProfileID ] ;
						dataSyncParamTbl.Rows.Add( newRow ) ;

						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataSyncServerConfig.Key,
							SyncConst.DataSyncServerConfig.DataQuant,
							SyncConst.DataSyncServerConfig.ProfileID,
							rowSettings[ SyncConst.SyncProfile.ProfileID ] ) ;
						selSettingsRows = dataSyncServerConfig.Select( rowFilter ) ;
						newRow = dataSyncParamTbl.NewRow() ;
						newRow[ SyncConst.DataSyncServerConfig.Description ] = CultureStrings.DataQuantParamName ;
						newRow[ SyncConst.DataSyncServerConfig.Value ] = 
							selSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] ;
						newRow[ SyncConst.DataSyncServerConfig.Key ] = 
							selSettingsRows[0][ SyncConst.DataSyncServerConfig.Key ] ;
						newRow[ SyncConst.DataSyncServerConfig.ProfileID ] = 
							selSettingsRows[0][ SyncConst.DataSyncServerConfig.ProfileID ] ;
						dataSyncParamTbl.Rows.Add( newRow ) ;
						
						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataSyncServerConfig.Key,
							SyncConst.DataSyncServerConfig.DataQuantBinary,
							SyncConst.DataSyncServerConfig.ProfileID,
							rowSettings[ SyncConst.DataSyncServerConfig.ProfileID ] ) ;
						selSettingsRows = dataSyncServerConfig.Select( rowFilter ) ;
						newRow = dataSyncParamTbl.NewRow() ;
                        newRow[SyncConst.DataSyncServerConfig.Description] = CultureStrings.DataQuantBinaryParamName;
						// The binary packet size may be absent. In that case an empty row is
						// created for this profile and also imported into dataSyncServerConfig, so
						// the key exists from then on and the setter's Select for it finds a row.
						if( selSettingsRows.Length != 0 )
						{
							newRow[ SyncConst.DataSyncServerConfig.Value ] = 
								selSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] ;
							newRow[ SyncConst.DataSyncServerConfig.Key ] = 
								selSettingsRows[0][ SyncConst.DataSyncServerConfig.Key ] ;
							newRow[ SyncConst.DataSyncServerConfig.ProfileID ] = 
								selSettingsRows[0][ SyncConst.DataSyncServerConfig.ProfileID ] ;
						}
						else
						{
							newRow[ SyncConst.DataSyncServerConfig.Value ] = string.Empty ;					
							newRow[ SyncConst.DataSyncServerConfig.Key ] = 
								SyncConst.DataSyncServerConfig.DataQuantBinary ;
							newRow[ SyncConst.DataSyncServerConfig.ProfileID ] = 
								rowSettings[ SyncConst.DataSyncServerConfig.ProfileID ] ;
							// ImportRowToTable copies only columns whose names exist in both
							// tables, so Description is carried over only if the settings table
							// has such a column.
							this.ImportRowToTable( dataSyncServerConfig, newRow ) ;			
						}
						dataSyncParamTbl.Rows.Add( newRow ) ;
					}
					
					return dataSyncParamTbl ;
				}
			}
			// Writes back only the rows of SyncConst.UserSyncProfileID; rows for other profiles in
			// the supplied table are ignored. For each of the six keys, both the supplied table
			// and the settings table must contain a matching row.
			set
			{
				// устанавливаются значения в директории настроек для указанного профиля
				lock( dataSyncServerConfig )
				{
					DataRow[] selSettingsRows = null ;
					DataRow[] selCurSettingsRows = null ;
					string rowFilter = "" ;

					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataSyncServerConfig.Key,
						SyncConst.DataSyncServerConfig.PingTime,
						SyncConst.DataSyncServerConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataSyncServerConfig.Select( rowFilter ) ;
					// Seconds from the display table become milliseconds again, so "30" is stored
					// as "30000". An input above 2147483 seconds no longer fits an Int32 after the
					// multiplication.
					int pingTimeMsec = Convert.ToInt32
						( (string)selSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] ) * 1000 ;
					selCurSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] = pingTimeMsec.ToString() ;

					
					// выделение строк на основании текущего профиля
					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataSyncServerConfig.Key,
						SyncConst.DataSyncServerConfig.ReplyTimeout,
						SyncConst.DataSyncServerConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataSyncServerConfig.Select( rowFilter ) ;
					int replyTimeoutMsec = Convert.ToInt32
						( (string)selSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] ) * 1000 ;
					selCurSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] = replyTimeoutMsec.ToString() ;

					// выделение строк на основании текущего профиля
					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataSyncServerConfig.Key,
						SyncConst.DataSyncServerConfig.ErrorBlockingTime,
						SyncConst.DataSyncServerConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataSyncServerConfig.Select( rowFilter ) ;
					// This conversion takes the cell as an object without casting to string first,
					// so a numeric cell is accepted here as well as text.
					int clntErrorBlockingTimeMsec = Convert.ToInt32
						( selSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] ) * 1000 ;
					selCurSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] = clntErrorBlockingTimeMsec.ToString() ;

					// выделение строк на основании текущего профиля
					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataSyncServerConfig.Key,
						SyncConst.DataSyncServerConfig.TimeDelta,
						SyncConst.DataSyncServerConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataSyncServerConfig.Select( rowFilter ) ;
					int timeDeltaMsec = Convert.ToInt32
						( (string)selSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] ) * 1000 ;
					selCurSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] = timeDeltaMsec.ToString() ;

					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataSyncServerConfig.Key,
						SyncConst.DataSyncServerConfig.DataQuant,
						SyncConst.DataSyncServerConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;						
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataSyncServerConfig.Select( rowFilter ) ;
					// The two packet-size values are copied as given, with no unit change.
					selCurSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] =
						selSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] ;
				
					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataSyncServerConfig.Key,
						SyncConst.DataSyncServerConfig.DataQuantBinary,
						SyncConst.DataSyncServerConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;						
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataSyncServerConfig.Select( rowFilter ) ;
					selCurSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] =
						selSettingsRows[0][ SyncConst.DataSyncServerConfig.Value ] ;
				}
			}
		}

		/// <summary>
		/// Same construction as SyncParam, over dataPumpProfile and eight keys. Ping time, reply
		/// timeout and error blocking time are converted from milliseconds to seconds. Packet size,
		/// binary packet size, reconnect count, packet interval and the directory packet limit are
		/// copied as stored. The binary packet size is again the only key created and imported when
		/// it is missing.
		/// </summary>
		internal DataTable PumpParam
		{
			get
			{
				// формирует текущую таблицу параметров перекачки из таблицы профилей
				lock( dataPumpConfig )
				{
					DataTable dataPumpParamTbl = new DataTable( dataPumpConfig.TableName ) ;
					// описание выбранной таблицы параметров перекачки
					dataPumpParamTbl.Columns.Add( 
						SyncConst.DataPumpConfig.Description, typeof( System.String ) ) ;
					dataPumpParamTbl.Columns.Add( 
						SyncConst.DataPumpConfig.Value, typeof( System.String ) ) ;
					dataPumpParamTbl.Columns.Add( 
						SyncConst.DataPumpConfig.Key, typeof( System.String ) ) ;
					dataPumpParamTbl.Columns.Add( 
						SyncConst.DataPumpConfig.ProfileID, typeof( System.Int32 ) ) ;
					dataPumpParamTbl.PrimaryKey = new DataColumn[] 
					{ dataPumpParamTbl.Columns[SyncConst.DataPumpConfig.Key], 
					  dataPumpParamTbl.Columns[SyncConst.DataPumpConfig.ProfileID] } ;
					
					// выделение строк на основании текущего профиля
					DataRow[] selSettingsRows = null ;
					DataRow newRow = null ;
                    string rowFilter = "" ;
					
					foreach( DataRow rowSettings in dataPumpProfile.Rows )
					{
						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataPumpConfig.Key,
							SyncConst.DataPumpConfig.PingTime,
							SyncConst.DataPumpConfig.ProfileID,
							rowSettings[ SyncConst.PumpProfile.ProfileID ] ) ;
						
						selSettingsRows = dataPumpConfig.Select( rowFilter ) ;
						newRow = dataPumpParamTbl.NewRow() ;
						newRow[ SyncConst.DataPumpConfig.Description ] = CultureStrings.PingParamName ;
						// Milliseconds shown as whole seconds: 5000 becomes 5, and 999 becomes 0.
						int pingTimeSec = Convert.ToInt32
							( (string)selSettingsRows[0][ SyncConst.DataPumpConfig.Value ], 10 ) / 1000 ;
						newRow[ SyncConst.DataPumpConfig.Value ] = pingTimeSec.ToString() ;
						newRow[ SyncConst.DataPumpConfig.Key ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.Key ] ;
						newRow[ SyncConst.DataPumpConfig.ProfileID ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.ProfileID ] ;
						dataPumpParamTbl.Rows.Add( newRow ) ;

						// выделение строк на основании текущего профиля
						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataPumpConfig.Key,
							SyncConst.DataPumpConfig.DataQuant,
							SyncConst.DataPumpConfig.ProfileID,
							rowSettings[ SyncConst.PumpProfile.ProfileID ] ) ;
						selSettingsRows = dataPumpConfig.Select( rowFilter ) ;
						newRow = dataPumpParamTbl.NewRow() ;
						newRow[ SyncConst.DataPumpConfig.Description ] = CultureStrings.DataQuantParamName ;
						newRow[ SyncConst.DataPumpConfig.Value ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.Value ] ;
						newRow[ SyncConst.DataPumpConfig.Key ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.Key ] ;
						newRow[ SyncConst.DataPumpConfig.ProfileID ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.ProfileID ] ;
						dataPumpParamTbl.Rows.Add( newRow ) ;
						
						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataPumpConfig.Key,
							SyncConst.DataPumpConfig.DataQuantBinary,
							SyncConst.DataPumpConfig.ProfileID,
							rowSettings[ SyncConst.DataPumpConfig.ProfileID ] ) ;
						selSettingsRows = dataPumpConfig.Select( rowFilter ) ;
						newRow = dataPumpParamTbl.NewRow() ;
                        newRow[SyncConst.DataPumpConfig.Description] = CultureStrings.DataQuantBinaryParamName;
						if( selSettingsRows.Length != 0 )
						{
							newRow[ SyncConst.DataPumpConfig.Value ] = 
								selSettingsRows[0][ SyncConst.DataPumpConfig.Value ] ;
							newRow[ SyncConst.DataPumpConfig.Key ] = 
								selSettingsRows[0][ SyncConst.DataPumpConfig.Key ] ;
							newRow[ SyncConst.DataPumpConfig.ProfileID ] = 
								selSettingsRows[0][ SyncConst.DataPumpConfig.ProfileID ] ;
						}
						else
						{
							newRow[ SyncConst.DataPumpConfig.Value ] = string.Empty ;					
							newRow[ SyncConst.DataPumpConfig.Key ] = 
								SyncConst.DataPumpConfig.DataQuantBinary ;
							newRow[ SyncConst.DataPumpConfig.ProfileID ] = 
								rowSettings[ SyncConst.DataPumpConfig.ProfileID ] ;
							this.ImportRowToTable( dataPumpConfig, newRow ) ;			
						}
						dataPumpParamTbl.Rows.Add( newRow ) ;

						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataPumpConfig.Key,
							SyncConst.DataPumpConfig.ReplyTimeout,
							SyncConst.DataPumpConfig.ProfileID,
							rowSettings[ SyncConst.PumpProfile.ProfileID ] ) ;
						selSettingsRows = dataPumpConfig.Select( rowFilter ) ;
						newRow = dataPumpParamTbl.NewRow() ;
						newRow[ SyncConst.DataPumpConfig.Description ] = CultureStrings.ReplyTimeoutParamName ;
						int replyTimeoutSec = Convert.ToInt32
							( (string)selSettingsRows[0][ SyncConst.DataPumpConfig.Value ], 10 ) / 1000 ;
						newRow[ SyncConst.DataPumpConfig.Value ] = replyTimeoutSec.ToString() ;
						newRow[ SyncConst.DataPumpConfig.Key ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.Key ] ;
						newRow[ SyncConst.DataPumpConfig.ProfileID ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.ProfileID ] ;
						dataPumpParamTbl.Rows.Add( newRow ) ;					

						// выделение строк на основании текущего профиля
						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataPumpConfig.Key,
							SyncConst.DataPumpConfig.ErrorBlockingTime,
							SyncConst.DataPumpConfig.ProfileID,
							rowSettings[ SyncConst.PumpProfile.ProfileID ] ) ;
						selSettingsRows = dataPumpConfig.Select( rowFilter ) ;
						newRow = dataPumpParamTbl.NewRow() ;
						newRow[ SyncConst.DataPumpConfig.Description ] = CultureStrings.SrvErrorBlockingTimeParamName ;
						int srvErrorBlockingTimeSec = Convert.ToInt32
							( (string)selSettingsRows[0][ SyncConst.DataPumpConfig.Value ], 10 ) / 1000 ;
						newRow[ SyncConst.DataPumpConfig.Value ] = srvErrorBlockingTimeSec.ToString() ;
						newRow[ SyncConst.DataPumpConfig.Key ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.Key ] ;
						newRow[ SyncConst.DataPumpConfig.ProfileID ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.ProfileID ] ;
						dataPumpParamTbl.Rows.Add( newRow ) ;

						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataPumpConfig.Key,
							SyncConst.DataPumpConfig.NumReconnect,
							SyncConst.DataPumpConfig.ProfileID,
							rowSettings[ SyncConst.PumpProfile.ProfileID ] ) ;
						selSettingsRows = dataPumpConfig.Select( rowFilter ) ;
						newRow = dataPumpParamTbl.NewRow() ;
						newRow[ SyncConst.DataPumpConfig.Description ] = CultureStrings.NumReconnectParamName ;
						newRow[ SyncConst.DataPumpConfig.Value ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.Value ] ;
						newRow[ SyncConst.DataPumpConfig.Key ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.Key ] ;
						newRow[ SyncConst.DataPumpConfig.ProfileID ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.ProfileID ] ;
						dataPumpParamTbl.Rows.Add( newRow ) ;					

						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataPumpConfig.Key,
							SyncConst.DataPumpConfig.PacketsInterval,
							SyncConst.DataPumpConfig.ProfileID,
							rowSettings[ SyncConst.PumpProfile.ProfileID ] ) ;
						selSettingsRows = dataPumpConfig.Select( rowFilter ) ;
						newRow = dataPumpParamTbl.NewRow() ;
						newRow[ SyncConst.DataPumpConfig.Description ] = CultureStrings.PacketsIntervalParamName ;
						newRow[ SyncConst.DataPumpConfig.Value ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.Value ] ;
						newRow[ SyncConst.DataPumpConfig.Key ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.Key ] ;
						newRow[ SyncConst.DataPumpConfig.ProfileID ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.ProfileID ] ;
						dataPumpParamTbl.Rows.Add( newRow ) ;					

						rowFilter = string.Format
							( "{0}='{1}' and {2}={3}", 
							SyncConst.DataPumpConfig.Key,
							SyncConst.DataPumpConfig.DirMaxPackets,
							SyncConst.DataPumpConfig.ProfileID,
							rowSettings[ SyncConst.PumpProfile.ProfileID ] ) ;
						selSettingsRows = dataPumpConfig.Select( rowFilter ) ;
						newRow = dataPumpParamTbl.NewRow() ;
						newRow[ SyncConst.DataPumpConfig.Description ] = CultureStrings.DirMaxPacketsParamName ;
						newRow[ SyncConst.DataPumpConfig.Value ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.Value ] ;
						newRow[ SyncConst.DataPumpConfig.Key ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.Key ] ;
						newRow[ SyncConst.DataPumpConfig.ProfileID ] = 
							selSettingsRows[0][ SyncConst.DataPumpConfig.ProfileID ] ;
						dataPumpParamTbl.Rows.Add( newRow ) ;					
					}
					
					return dataPumpParamTbl ;
				}
			}
			// Applies only the UserSyncProfileID rows to dataPumpConfig. The three time values are
			// multiplied by 1000, and the other five are copied as given. Every key must exist in
			// both tables.
			set
			{
				// устанавливаются значения в директории настроек для указанного профиля
				lock( dataPumpConfig )
				{
					DataRow[] selSettingsRows = null ;
					DataRow[] selCurSettingsRows = null ;
					string rowFilter = "" ;

					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.PingTime,
						SyncConst.DataPumpConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataPumpConfig.Select( rowFilter ) ;
					int pingTimeMsec = Convert.ToInt32
						( (string)selSettingsRows[0][ SyncConst.DataPumpConfig.Value ] ) * 1000 ;
					selCurSettingsRows[0][ SyncConst.DataPumpConfig.Value ] = pingTimeMsec.ToString() ;

					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.DataQuant,
						SyncConst.DataPumpConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;						
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataPumpConfig.Select( rowFilter ) ;
					selCurSettingsRows[0][ SyncConst.DataPumpConfig.Value ] =
						selSettingsRows[0][ SyncConst.DataPumpConfig.Value ] ;
				
					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.DataQuantBinary,
						SyncConst.DataPumpConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;						
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataPumpConfig.Select( rowFilter ) ;
					selCurSettingsRows[0][ SyncConst.DataPumpConfig.Value ] =
						selSettingsRows[0][ SyncConst.DataPumpConfig.Value ] ;

					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.ReplyTimeout,
						SyncConst.DataPumpConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataPumpConfig.Select( rowFilter ) ;
					int replyTimeoutMsec = Convert.ToInt32
						( (string)selSettingsRows[0][ SyncConst.DataPumpConfig.Value ] ) * 1000 ;
					selCurSettingsRows[0][ SyncConst.DataPumpConfig.Value ] = replyTimeoutMsec.ToString() ;

					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.ErrorBlockingTime,
						SyncConst.DataPumpConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataPumpConfig.Select( rowFilter ) ;
					int srvErrorBlockingTimeMsec = Convert.ToInt32
						( selSettingsRows[0][ SyncConst.DataPumpConfig.Value ] ) * 1000 ;
					selCurSettingsRows[0][ SyncConst.DataPumpConfig.Value ] = srvErrorBlockingTimeMsec.ToString() ;

					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.NumReconnect,
						SyncConst.DataPumpConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataPumpConfig.Select( rowFilter ) ;
					selCurSettingsRows[0][ SyncConst.DataPumpConfig.Value ] =
						selSettingsRows[0][ SyncConst.DataPumpConfig.Value ] ;

					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.PacketsInterval,
						SyncConst.DataPumpConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataPumpConfig.Select( rowFilter ) ;
					selCurSettingsRows[0][ SyncConst.DataPumpConfig.Value ] =
						selSettingsRows[0][ SyncConst.DataPumpConfig.Value ] ;

					rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.DirMaxPackets,
						SyncConst.DataPumpConfig.ProfileID,
						SyncConst.UserSyncProfileID ) ;
					selSettingsRows = value.Select( rowFilter ) ;
					selCurSettingsRows = dataPumpConfig.Select( rowFilter ) ;
					selCurSettingsRows[0][ SyncConst.DataPumpConfig.Value ] =
						selSettingsRows[0][ SyncConst.DataPumpConfig.Value ] ;
				}
			}
		}

		/// <summary>
		/// The sales-area manager pump has a single set of values, so rows are keyed by Key alone
		/// and fetched with Rows.Find instead of a profile filter. Ping time and error blocking
		/// time are shown in seconds, and the packet size is copied. A missing binary packet size
		/// row is created empty and imported into sareaMgrPumpConfig.
		/// </summary>
		internal DataTable SAreaMgrPumpParam
		{
			get
			{
				// формирует текущую таблицу параметров синхронизации менеджера торговых зон
				lock( sareaMgrPumpConfig )
				{
					DataTable dataSAMgrPumpParamTbl = new DataTable( sareaMgrPumpConfig.TableName ) ;
					// описание выбранной таблицы параметров перекачки
					dataSAMgrPumpParamTbl.Columns.Add( 
						SyncConst.SAreaMgrPumpConfig.Description, typeof( System.String ) ) ;
					dataSAMgrPumpParamTbl.Columns.Add( 
						SyncConst.SAreaMgrPumpConfig.Value, typeof( System.String ) ) ;
					dataSAMgrPumpParamTbl.Columns.Add( 
						SyncConst.SAreaMgrPumpConfig.Key, typeof( System.String ) ) ;
					dataSAMgrPumpParamTbl.PrimaryKey = new DataColumn[] 
					{ dataSAMgrPumpParamTbl.Columns[SyncConst.SAreaMgrPumpConfig.Key] } ;
					
					DataRow selSettingsRow = null ;
					DataRow newRow = null ;
					selSettingsRow = sareaMgrPumpConfig.Rows.Find( SyncConst.SAreaMgrPumpConfig.PingTime ) ;
					newRow = dataSAMgrPumpParamTbl.NewRow() ;
					newRow[ SyncConst.SAreaMgrPumpConfig.Description ] = CultureStrings.PingParamName ;
					// 20000 ms is shown as 20. The row must exist, because it is indexed without a
					// null check.
					int pingTimeSec = Convert.ToInt32
						( (string)selSettingsRow[ SyncConst.SAreaMgrPumpConfig.Value ], 10 ) / 1000 ;
					newRow[ SyncConst.SAreaMgrPumpConfig.Value ] = pingTimeSec.ToString() ;
					newRow[ SyncConst.SAreaMgrPumpConfig.Key ] = 
						selSettingsRow[ SyncConst.SAreaMgrPumpConfig.Key ] ;
					dataSAMgrPumpParamTbl.Rows.Add( newRow ) ;

					selSettingsRow = sareaMgrPumpConfig.Rows.Find( SyncConst.SAreaMgrPumpConfig.DataQuant ) ;
					newRow = dataSAMgrPumpParamTbl.NewRow() ;
					newRow[ SyncConst.SAreaMgrPumpConfig.Description ] = CultureStrings.DataQuantParamName ;
					newRow[ SyncConst.SAreaMgrPumpConfig.Value ] = 
						selSettingsRow[ SyncConst.SAreaMgrPumpConfig.Value ] ;
					newRow[ SyncConst.SAreaMgrPumpConfig.Key ] = 
						selSettingsRow[ SyncConst.SAreaMgrPumpConfig.Key ] ;
					dataSAMgrPumpParamTbl.Rows.Add( newRow ) ;
						
					selSettingsRow = sareaMgrPumpConfig.Rows.Find( SyncConst.SAreaMgrPumpConfig.DataQuantBinary ) ;
					newRow = dataSAMgrPumpParamTbl.NewRow() ;
                    newRow[SyncConst.SAreaMgrPumpConfig.Description] = CultureStrings.DataQuantBinaryParamName;
					if( selSettingsRow != null )
					{
						newRow[ SyncConst.SAreaMgrPumpConfig.Value ] = 
							selSettingsRow[ SyncConst.SAreaMgrPumpConfig.Value ] ;
						newRow[ SyncConst.SAreaMgrPumpConfig.Key ] = 
							selSettingsRow[ SyncConst.SAreaMgrPumpConfig.Key ] ;
					}
					else
					{
						newRow[ SyncConst.SAreaMgrPumpConfig.Value ] = string.Empty ;					
						newRow[ SyncConst.SAreaMgrPumpConfig.Key ] = 
							SyncConst.SAreaMgrPumpConfig.DataQuantBinary ;
						this.ImportRowToTable( sareaMgrPumpConfig, newRow ) ;			
					}
					dataSAMgrPumpParamTbl.Rows.Add( newRow ) ;

					selSettingsRow = sareaMgrPumpConfig.Rows.Find( SyncConst.SAreaMgrPumpConfig.ErrorBlockingTime ) ;
					newRow = dataSAMgrPumpParamTbl.NewRow() ;
					newRow[ SyncConst.SAreaMgrPumpConfig.Description ] = CultureStrings.SrvErrorBlockingTimeParamName ;
					int srvErrorBlockingTimeSec = Convert.ToInt32
						( (string)selSettingsRow[ SyncConst.SAreaMgrPumpConfig.Value ], 10 ) / 1000 ;
					newRow[ SyncConst.SAreaMgrPumpConfig.Value ] = srvErrorBlockingTimeSec.ToString() ;
					newRow[ SyncConst.SAreaMgrPumpConfig.Key ] = 
						selSettingsRow[ SyncConst.SAreaMgrPumpConfig.Key ] ;
					dataSAMgrPumpParamTbl.Rows.Add( newRow ) ;

					return dataSAMgrPumpParamTbl ;
				}
			}
			// Looks up each key with value.Rows.Find, so the supplied table must have Key as its
			// primary key, as the getter's table does. Seconds become milliseconds again, so 15 is
			// stored as "15000".
			set
			{
				// устанавливаются значения в директории настроек менеджера торговых зон
				lock( sareaMgrPumpConfig )
				{
					DataRow selSettingsRow = null ;
					DataRow selCurSettingsRow = null ;

					selSettingsRow = value.Rows.Find( SyncConst.SAreaMgrPumpConfig.PingTime ) ;
					selCurSettingsRow = sareaMgrPumpConfig.Rows.Find( SyncConst.SAreaMgrPumpConfig.PingTime ) ;
					int pingTimeMsec = Convert.ToInt32
						( (string)selSettingsRow[ SyncConst.SAreaMgrPumpConfig.Value ] ) * 1000 ;
					selCurSettingsRow[ SyncConst.SAreaMgrPumpConfig.Value ] = pingTimeMsec.ToString() ;

					selSettingsRow = value.Rows.Find( SyncConst.SAreaMgrPumpConfig.DataQuant ) ;
					selCurSettingsRow = sareaMgrPumpConfig.Rows.Find( SyncConst.SAreaMgrPumpConfig.DataQuant ) ;
					selCurSettingsRow[ SyncConst.SAreaMgrPumpConfig.Value ] =
						selSettingsRow[ SyncConst.SAreaMgrPumpConfig.Value ] ;
				
					selSettingsRow = value.Rows.Find( SyncConst.SAreaMgrPumpConfig.DataQuantBinary ) ;
					selCurSettingsRow = sareaMgrPumpConfig.Rows.Find( SyncConst.SAreaMgrPumpConfig.DataQuantBinary ) ;
					selCurSettingsRow[ SyncConst.SAreaMgrPumpConfig.Value ] =
						selSettingsRow[ SyncConst.SAreaMgrPumpConfig.Value ] ;

					selSettingsRow = value.Rows.Find( SyncConst.SAreaMgrPumpConfig.ErrorBlockingTime ) ;
					selCurSettingsRow = sareaMgrPumpConfig.Rows.Find( SyncConst.SAreaMgrPumpConfig.ErrorBlockingTime ) ;
					int srvErrorBlockingTimeMsec = Convert.ToInt32
						( selSettingsRow[ SyncConst.SAreaMgrPumpConfig.Value ] ) * 1000 ;
					selCurSettingsRow[ SyncConst.SAreaMgrPumpConfig.Value ] = srvErrorBlockingTimeMsec.ToString() ;
				}
			}
		}

		/// <summary>
		/// Produces three rows: the processing period shown in seconds, plus the packet size and
		/// directory packet limit as stored. All three settings rows must exist.
		/// </summary>
		internal DataTable ProcessingPumpParam
		{
			get
			{
				// формирует текущую таблицу параметров синхронизации обработки
				lock( processingPumpConfig )
				{
					DataTable dataProcessingPumpParamTbl = new DataTable( processingPumpConfig.TableName ) ;
					// описание выбранной таблицы параметров перекачки

					dataProcessingPumpParamTbl.Columns.Add( 
						SyncConst.ProcessingPumpConfig.Description, typeof( System.String ) ) ;
					dataProcessingPumpParamTbl.Columns.Add( 
						SyncConst.ProcessingPumpConfig.Value, typeof( System.String ) ) ;
					dataProcessingPumpParamTbl.Columns.Add( 
						SyncConst.ProcessingPumpConfig.Key, typeof( System.String ) ) ;
					dataProcessingPumpParamTbl.PrimaryKey = new DataColumn[] 
					{ dataProcessingPumpParamTbl.Columns[SyncConst.ProcessingPumpConfig.Key] } ;
					
					DataRow selSettingsRow = null ;
					DataRow newRow = null ;

					selSettingsRow = processingPumpConfig.Rows.Find( SyncConst.ProcessingPumpConfig.DataProcessPeriod ) ;
					newRow = dataProcessingPumpParamTbl.NewRow() ;
					newRow[ SyncConst.ProcessingPumpConfig.Description ] = CultureStrings.DataProcessPeriodParamName ;
					// A stored period of 60000 ms is shown as 60.
					int processPeriodSec = Convert.ToInt32
						( (string)selSettingsRow[ SyncConst.ProcessingPumpConfig.Value ], 10 ) / 1000 ;
					newRow[ SyncConst.ProcessingPumpConfig.Value ] = processPeriodSec.ToString() ;
					newRow[ SyncConst.ProcessingPumpConfig.Key ] = 
						selSettingsRow[ SyncConst.ProcessingPumpConfig.Key ] ;
					dataProcessingPumpParamTbl.Rows.Add( newRow ) ;

					selSettingsRow = processingPumpConfig.Rows.Find( SyncConst.ProcessingPumpConfig.DataQuant ) ;
					newRow = dataProcessingPumpParamTbl.NewRow() ;
					newRow[ SyncConst.ProcessingPumpConfig.Description ] = CultureStrings.DataQuantParamName ;
					newRow[ SyncConst.ProcessingPumpConfig.Value ] = 
						selSettingsRow[ SyncConst.ProcessingPumpConfig.Value ] ;
					newRow[ SyncConst.ProcessingPumpConfig.Key ] = 
						selSettingsRow[ SyncConst.ProcessingPumpConfig.Key ] ;
					dataProcessingPumpParamTbl.Rows.Add( newRow ) ;
						
					selSettingsRow = processingPumpConfig.Rows.Find( SyncConst.ProcessingPumpConfig.DirMaxPackets ) ;
					newRow = dataProcessingPumpParamTbl.NewRow() ;
					newRow[ SyncConst.ProcessingPumpConfig.Description ] = CultureStrings.DirMaxPacketsParamName ;
					newRow[ SyncConst.ProcessingPumpConfig.Value ] = 
						selSettingsRow[ SyncConst.ProcessingPumpConfig.Value ] ;
					newRow[ SyncConst.ProcessingPumpConfig.Key ] = 
						selSettingsRow[ SyncConst.ProcessingPumpConfig.Key ] ;
					dataProcessingPumpParamTbl.Rows.Add( newRow ) ;

					return dataProcessingPumpParamTbl ;
				}
			}
			// Converts the period back to milliseconds, so 60 becomes "60000", and copies the
			// other two values. The supplied table must be keyed by Key so that Rows.Find works.
			set
			{
				// устанавливаются значения в директории настроек обработки
				lock( sareaMgrPumpConfig )
				{
					DataRow selSettingsRow = null ;
					DataRow selCurSettingsRow = null ;

					selSettingsRow = value.Rows.Find( SyncConst.ProcessingPumpConfig.DataProcessPeriod ) ;
					selCurSettingsRow = processingPumpConfig.Rows.Find( SyncConst.ProcessingPumpConfig.DataProcessPeriod ) ;
					int processPeriodMsec = Convert.ToInt32
						( (string)selSettingsRow[ SyncConst.ProcessingPumpConfig.Value ] ) * 1000 ;
					selCurSettingsRow[ SyncConst.ProcessingPumpConfig.Value ] = processPeriodMsec.ToString() ;

					selSettingsRow = value.Rows.Find( SyncConst.ProcessingPumpConfig.DataQuant ) ;
					selCurSettingsRow = processingPumpConfig.Rows.Find( SyncConst.ProcessingPumpConfig.DataQuant ) ;
					selCurSettingsRow[ SyncConst.ProcessingPumpConfig.Value ] =
						selSettingsRow[ SyncConst.ProcessingPumpConfig.Value ] ;
				
					selSettingsRow = value.Rows.Find( SyncConst.ProcessingPumpConfig.DirMaxPackets ) ;
					selCurSettingsRow = processingPumpConfig.Rows.Find( SyncConst.ProcessingPumpConfig.DirMaxPackets ) ;
					selCurSettingsRow[ SyncConst.ProcessingPumpConfig.Value ] =
						selSettingsRow[ SyncConst.ProcessingPumpConfig.Value ] ;
				}
			}
		}
		
		/// <summary>
		/// Returns the stored millisecond value for the current pump profile, taken from
		/// CurPumpProfileID. That profile must have a row for this key.
		/// </summary>
		internal int PumpPingTime
		{
			get
			{
				lock( dataPumpConfig )
				{
					string rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.PingTime,
						SyncConst.DataPumpConfig.ProfileID,
						this.CurPumpProfileID ) ;

					DataRow[] rows = dataPumpConfig.Select( rowFilter ) ;
					return Convert.ToInt32( (string)rows[0][ SyncConst.DataPumpConfig.Value ], 10 ) ;
				}
			}
		}

		/// <summary>
		/// Packet size for the current profile, returned as stored; PumpBinaryPacketSize falls back
		/// to it.
		/// </summary>
		internal int PumpPacketSize
		{
			get
			{
				lock( dataPumpConfig )
				{
					string rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.DataQuant,
						SyncConst.DataPumpConfig.ProfileID,
						this.CurPumpProfileID ) ;

					DataRow[] rows = dataPumpConfig.Select( rowFilter ) ;
					return Convert.ToInt32( (string)rows[0][ SyncConst.DataPumpConfig.Value ], 10 ) ;
				}
			}
		}

		/// <summary>
		/// Returns the binary packet size when it is a positive integer. "65536" returns 65536,
		/// while a missing row, DBNull, "", "abc" or "0" all fall back to PumpPacketSize.
		/// </summary>
		internal int PumpBinaryPacketSize
		{
			get
			{
				lock( dataPumpConfig )
				{
					string rowFilter = string.Format
                        ( "{0}='{1}' and {2}={3}",
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.DataQuantBinary,
						SyncConst.DataPumpConfig.ProfileID,
						this.CurPumpProfileID ) ;

					DataRow[] rows = dataPumpConfig.Select( rowFilter ) ;
					if( rows.Length != 0 )
					{
						string strVal = rows[0][ SyncConst.DataPumpConfig.Value ] as string ;
                        int intVal;
						if( strVal != null &&
							int.TryParse(strVal, out intVal) &&
                            intVal > 0 )
							return intVal ;
					}

					// PumpPacketSize takes the same dataPumpConfig lock again, which is allowed on
					// the same thread.
					return this.PumpPacketSize ;
				}
			}
		}

		/// <summary>
		/// Directory packet limit for the current profile; the row must exist and hold digits.
		/// </summary>
		internal int PumpDirMaxPackets
		{
			get
			{
				lock( dataPumpConfig )
				{
					string rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.DirMaxPackets,
						SyncConst.DataPumpConfig.ProfileID,
						this.CurPumpProfileID ) ;

					DataRow[] rows = dataPumpConfig.Select( rowFilter ) ;
					return Convert.ToInt32( (string)rows[0][ SyncConst.DataPumpConfig.Value ], 10 ) ;
				}
			}
		}

		/// <summary>
		/// Reconnect count for the current profile, with the same strict parsing.
		/// </summary>
		internal int PumpNumReconnect
		{
			get
			{
				lock( dataPumpConfig )
				{
					string rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.NumReconnect,
						SyncConst.DataPumpConfig.ProfileID,
						this.CurPumpProfileID ) ;

					DataRow[] rows = dataPumpConfig.Select( rowFilter ) ;
					return Convert.ToInt32( (string)rows[0][ SyncConst.DataPumpConfig.Value ], 10 ) ;
				}
			}
		}
		
		/// <summary>
		/// Packet interval for the current profile, returned as stored without unit conversion.
		/// </summary>
		internal int PumpPacketsInterval
		{
			get
			{
				lock( dataPumpConfig )
				{
					string rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.PacketsInterval,
						SyncConst.DataPumpConfig.ProfileID,
						this.CurPumpProfileID ) ;

					DataRow[] rows = dataPumpConfig.Select( rowFilter ) ;
					return Convert.ToInt32( (string)rows[0][ SyncConst.DataPumpConfig.Value ], 10 ) ;
				}
			}
		}

		/// <summary>
		/// Reply timeout for the current profile, returned in milliseconds.
		/// </summary>
		internal int PumpReplyTimeout
		{
			get
			{
				lock( dataPumpConfig )
				{
					string rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.ReplyTimeout,
						SyncConst.DataPumpConfig.ProfileID,
						this.CurPumpProfileID ) ;

					DataRow[] rows = dataPumpConfig.Select( rowFilter ) ;
					return Convert.ToInt32( (string)rows[0][ SyncConst.DataPumpConfig.Value ], 10 ) ;
				}
			}
		}

		/// <summary>
		/// Error blocking time for the current profile, returned in milliseconds.
		/// </summary>
		internal int PumpErrorBlockingTime
		{
			get
			{
				lock( dataPumpConfig )
				{
					string rowFilter = string.Format
						( "{0}='{1}' and {2}={3}", 
						SyncConst.DataPumpConfig.Key,
						SyncConst.DataPumpConfig.ErrorBlockingTime,
						SyncConst.DataPumpConfig.ProfileID,
						this.CurPumpProfileID ) ;

					DataRow[] rows = dataPumpConfig.Select( rowFilter ) ;
					return Convert.ToInt32( (string)rows[0][ SyncConst.DataPumpConfig.Value ], 10 ) ;
				}
			}
		}
		
		/// <summary>
		/// DBNull or empty text reads as PumpExportType.Reset.
		/// </summary>
		internal PumpExportType PumpDataExportType
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpExportType );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (((string)val).Length == 0) )
						return PumpExportType.Reset ;
					else
						return (PumpExportType)Enum.Parse( typeof(PumpExportType), (string)val, true ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.PumpExportType );					
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// Unlike the SAreaMgrPumpParam getter, returns the stored milliseconds unchanged.
		/// </summary>
		internal int SAreaMgrPumpPingTime
		{
			get
			{
				lock( sareaMgrPumpConfig )
				{
					DataRow row = sareaMgrPumpConfig.Rows.Find( SyncConst.SAreaMgrPumpConfig.PingTime ) ;
					return Convert.ToInt32( (string)row[ SyncConst.SAreaMgrPumpConfig.Value ], 10 ) ;
				}
			}
		}

		internal int SAreaMgrPumpPacketSize
		{
			get
			{
				lock( sareaMgrPumpConfig )
				{
					DataRow row = sareaMgrPumpConfig.Rows.Find( SyncConst.SAreaMgrPumpConfig.DataQuant ) ;
					return Convert.ToInt32( (string)row[ SyncConst.SAreaMgrPumpConfig.Value ], 10 ) ;
				}
			}
		}

		/// <summary>
		/// Uses the same fallback rule as PumpBinaryPacketSize: when the value is missing, not an
		/// integer or not positive, SAreaMgrPumpPacketSize is used.
		/// </summary>
		internal int SAreaMgrPumpBinaryPacketSize
		{
			get
			{
				lock( sareaMgrPumpConfig )
				{
					DataRow row = sareaMgrPumpConfig.Rows.Find( SyncConst.SAreaMgrPumpConfig.DataQuantBinary ) ;
					if( row != null )
					{
						string strVal = row[SyncConst.SAreaMgrPumpConfig.Value] as string ;
                        int intVal;
						if( strVal != null &&
							int.TryParse(strVal, out intVal) &&
                            intVal > 0 )
							return intVal ;
					}

					return this.SAreaMgrPumpPacketSize ;
				}
			}
		}

		internal int SAreaMgrPumpErrorBlockingTime
		{
			get
			{
				lock( sareaMgrPumpConfig )
				{
					DataRow row = sareaMgrPumpConfig.Rows.Find( SyncConst.SAreaMgrPumpConfig.ErrorBlockingTime ) ;
					return Convert.ToInt32( (string)row[ SyncConst.SAreaMgrPumpConfig.Value ], 10 ) ;
				}
			}
		}

		/// <summary>
		/// Processing period in milliseconds as stored; the row must exist.
		/// </summary>
		internal int ProcessingDataProcessPeriod
		{
			get
			{
				lock( processingPumpConfig )
				{
					DataRow row = processingPumpConfig.Rows.Find( SyncConst.ProcessingPumpConfig.DataProcessPeriod ) ;
					return Convert.ToInt32( (string)row[ SyncConst.ProcessingPumpConfig.Value ],10 ) ;
				}
			}
		}

		internal int ProcessingPacketSize
		{
			get
			{
				lock( processingPumpConfig )
				{
					DataRow row = processingPumpConfig.Rows.Find( SyncConst.ProcessingPumpConfig.DataQuant ) ;
					return Convert.ToInt32( (string)row[ SyncConst.ProcessingPumpConfig.Value ], 10 ) ;
				}
			}
		}

		internal int ProcessingDirMaxPackets
		{
			get
			{
				lock( processingPumpConfig )
				{
					DataRow row = processingPumpConfig.Rows.Find( SyncConst.ProcessingPumpConfig.DirMaxPackets ) ;
					return Convert.ToInt32( (string)row[ SyncConst.ProcessingPumpConfig.Value ], 10 ) ;
				}
			}
		}
		
		/// <summary>
		/// Asks DBUpdater for the version recorded in the connected database. The mediator lock is
		/// held, so no other database call from this class runs during the query.
		/// </summary>
		internal BaseVersion LocalDBVersion
		{
			get
			{
				lock( this.baseMediator )
				{
					return DBUpdater.GetBaseVersion( this.baseMediator );
				}
			}
		}

		/// <summary>
		/// System type recorded in the database, as opposed to the fixed LocalSystemType.
		/// </summary>
		internal QuaneRen.MP2003.Globals.SystemType LocalDBSystemType
		{
			get
			{
				lock( this.baseMediator )
				{
					return DBUpdater.GetBaseSystemType( this.baseMediator );
				}
			}
		}

        /// <summary>
        /// Fixed minimum version BaseVersion(4, 25), created anew on each read.
        /// </summary>
        internal static BaseVersion LocalDBMinVersion
        {
            get
            {
                return new BaseVersion(4, 25);
            }
        }

		/// <summary>
		/// Replaces both action tables in the database with the in-memory tables and stamps them
		/// with new update numbers. Each next number is one above the current maximum for its
		/// directory, so 41 gives 42. A transaction is committed or rolled back here only if this
		/// call began it; inside a caller's transaction, ending it is left to the caller. Failures
		/// are logged and then rethrown.
		/// </summary>
		internal void SaveSAreaMgrActions()
		{
			bool inTransaction = false ;
			lock( this.baseMediator )
			{	
				try
				{
					Hashtable hashForUpdate = new Hashtable() ;
					// Both numbers are computed before any transaction is started, so the maximum
					// is read outside the writes that follow.
					int nextSAMgrUpdNum = this.GetNextUpdateNum( SyncConst.SAMgrAction.TableName ) ;
					int nextSAMgrFldsUpdNum = this.GetNextUpdateNum( SyncConst.SAMgrActionFields.TableName ) ;
					if( false == this.baseMediator.InTransaction() )
					{
						this.baseMediator.BeginTransaction() ;
						inTransaction = true ;					
					}

					// The directory update numbers are set before the rows are rewritten, all
					// within the same transaction when one is active.
					this.SetUpdateNumForDataSyncDirs( SyncConst.SAMgrAction.TableName, nextSAMgrUpdNum ) ;
					this.SetUpdateNumForDataSyncDirs( SyncConst.SAMgrActionFields.TableName, nextSAMgrFldsUpdNum ) ;

					this.baseMediator.ClearDir( SyncConst.SAMgrActionFields.TableName, false );
					this.baseMediator.ClearDir( SyncConst.SAMgrAction.TableName, false );

					this.baseMediator.UpdateDir( this.saMgrAction ) ;
					this.baseMediator.UpdateDir( this.saMgrActionFields ) ;

					// The same Hashtable is reused; its single entry is overwritten with the
					// second number before the second ModifyDir call.
					hashForUpdate[ SyncConst.UpdateNumField ] = nextSAMgrUpdNum.ToString() ;
					this.baseMediator.ModifyDir( SyncConst.SAMgrAction.TableName, hashForUpdate, "" ) ;					
					hashForUpdate[ SyncConst.UpdateNumField ] = nextSAMgrFldsUpdNum.ToString() ;
					this.baseMediator.ModifyDir( SyncConst.SAMgrActionFields.TableName, hashForUpdate, "" ) ;					

					if( inTransaction )
						this.baseMediator.EndTransaction( true ) ;
				}
				catch( Exception e )
				{					
					if( inTransaction )
						this.baseMediator.EndTransaction( false ) ;
					Log.Write( e, this ) ;
					throw ;
				}
			}
		}

		/// <summary>
		/// Sets the update number to 0 for each sync directory named by a key of
		/// DBConst.GetSAreaQueries(), logs before and after the change, and then records
		/// SyncStartType.Resetted in both the database and memory. This method starts no
		/// transaction of its own.
		/// </summary>
		internal void ResetSyncDirs()
		{
			lock( this.baseMediator )
			{
				int counter = 0 ;
				string selCond = "" ;
				Hashtable queries = DBConst.GetSAreaQueries() ;
				string msg = CultureStrings.DataSyncDirUNClear ;

				// формируем условие выборки и сообщение для вывода в лог
				foreach( DictionaryEntry entry in queries )
				{
					// Builds an OR chain with quotes doubled inside each name. Keys A and O'B give
					// DirName='A' or DirName='O''B', and the log text ends with A,O'B... The order
					// of Hashtable entries is not fixed, so the names may appear in a different
					// order between runs. With no keys, the condition stays empty.
					if( counter != 0 ) selCond += " or " ;
					selCond += string.Format( "{0}='{1}'", SyncConst.DataSyncDirs.DirName, entry.Key.ToString().Replace( "'", "''" ) ) ;
					msg += entry.Key.ToString() ;
					if( counter < queries.Count-1 )
						msg += "," ;
					counter++ ;
				}
				msg += "..." ;
				
				// обнуляем номера обновлений для указанных директорий в профиле
				Hashtable fldsForUpdate = new Hashtable() ;
				fldsForUpdate[ SyncConst.DataSyncDirs.UpdateNum ] = "0" ;

				Log.Write( msg, Log.MessageType.Info, 
					MPLogInfoHolder.GetLogInfo( LogEventCodes.DataServer.Operation_UserSettings ) ) ;
				this.baseMediator.ModifyDir( SyncConst.DataSyncDirs.TableName, fldsForUpdate, selCond ) ;
				Log.Write( CultureStrings.DataSyncDirUNCleared, Log.MessageType.Info, 
					MPLogInfoHolder.GetLogInfo( LogEventCodes.DataServer.Operation_UserSettings ) ) ;	

				this.SaveSyncStartType( SyncStartType.Resetted ) ;
			}
		}

		/// <summary>
		/// Same as ResetSyncDirs, but on the pump directory table and its pump update-number
		/// column.
		/// </summary>
		internal void ResetPumpDirs()
		{
			lock( this.baseMediator )
			{
				int counter = 0 ;
				string selCond = "" ;
				Hashtable queries = DBConst.GetSAreaQueries() ;
				string msg = CultureStrings.DataPumpDirUNClear ;

				// формируем условие выборки и сообщение для вывода в лог
				foreach( DictionaryEntry entry in queries )
				{
					if( counter != 0 ) selCond += " or " ;
					selCond += string.Format( "{0}='{1}'", SyncConst.DataPumpDirs.DirName, entry.Key.ToString().Replace( "'", "''" ) ) ;
					msg += entry.Key.ToString() ;
					if( counter < queries.Count-1 )
						msg += "," ;
					counter++ ;
				}
				msg += "..." ;
				
				// обнуляем номера обновлений для указанных директорий в профиле
				Hashtable fldsForUpdate = new Hashtable() ;
                fldsForUpdate[SyncConst.DataPumpDirs.PumpUpdateNum] = "0" ;

				Log.Write( msg, Log.MessageType.Info, 
					MPLogInfoHolder.GetLogInfo( LogEventCodes.DataServer.Operation_UserSettings ) ) ;
				this.baseMediator.ModifyDir( SyncConst.DataPumpDirs.TableName, fldsForUpdate, selCond ) ;
				Log.Write( CultureStrings.DataPumpDirUNCleared, Log.MessageType.Info, 
					MPLogInfoHolder.GetLogInfo( LogEventCodes.DataServer.Operation_UserSettings ) ) ;	

				this.SaveSyncStartType( SyncStartType.Resetted ) ;
			}
		}

		/// <summary>
		/// Writes the new start type straight to the database, without going through SaveSettings,
		/// and then to the cached row so that SyncStartType reads the same value. The value given
		/// to ModifyDir is wrapped in single quotes, while the cached row gets the bare member
		/// name: 'Resetted' versus Resetted. The cached row must already exist.
		/// </summary>
		internal void SaveSyncStartType( SyncStartType startType )
		{
			lock( this.baseMediator )
			{
				Hashtable fldsForUpdate = new Hashtable() ;
				fldsForUpdate[ SyncConst.DataSrvConfig.Value ] = string.Format( "'{0}'", startType ) ;
				string condition = string.Format( "{0}='{1}'", 
					SyncConst.DataSrvConfig.Key, SyncConst.DataSrvConfig.SyncStartType ) ;
				this.baseMediator.ModifyDir( SyncConst.DataSrvConfig.TableName, fldsForUpdate, condition ) ;

				DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SyncStartType ) ;
				row[ SyncConst.DataSrvConfig.Value ] = startType.ToString() ;
			}
		}

		/// <summary>
		/// DBNull or empty text reads as MSSql; other text is parsed as a member name ignoring
		/// case.
		/// </summary>
		internal DBType SAreaMgrSourceType
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SAreaMgrSourceType );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (((string)val).Length == 0) )
						return DBType.MSSql ;
					else
						return (DBType)Enum.Parse( typeof(DBType), (string)val, true ) ;
				}
			}
			set
			{
				DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SAreaMgrSourceType );					
				row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
			}
		}
		
		/// <summary>
		/// A blank value, meaning DBNull or whitespace only, reads as the built-in local-host
		/// default. A non-blank value is returned untrimmed.
		/// </summary>
		internal string SAreaMgrDBServerLocation
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SAreaMgrDBServerLocation );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (Convert.ToString(val).Trim().Length == 0) )
						return "127.0.0.1" ;
					else
						return (string)val ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SAreaMgrDBServerLocation );					
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// A blank value reads as a fixed default database name; a non-blank value is returned
		/// untrimmed.
		/// </summary>
		internal string SAreaMgrDBName
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SAreaMgrDBName );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (Convert.ToString(val).Trim().Length == 0) )
						return "SAManager" ;
					else
						return (string)val ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SAreaMgrDBName );					
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// A blank value reads as a fixed default login; a non-blank value is returned untrimmed.
		/// </summary>
		internal string SAreaMgrDBLogin
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SAreaMgrDBLogin );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( (val is System.DBNull) || (Convert.ToString(val).Trim().Length == 0) )
						return "sa" ;
					else
						return (string)val ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SAreaMgrDBLogin );					
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// Uses the same encrypted storage as PumpDBPassword.
		/// </summary>
		internal string SAreaMgrDBPassword
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SAreaMgrDBPsw );
					object val = row[ SyncConst.DataSrvConfig.Value ];
					if( val is System.DBNull )
						return "" ;

					Crypt crypt = new Crypt() ;
					return crypt.UncryptValue( (string)val ) ; 
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					Crypt crypt = new Crypt() ;
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SAreaMgrDBPsw );					
					row[ SyncConst.DataSrvConfig.Value ] = crypt.CryptValue( value ) ;
				}
			}
		}

		/// <summary>
		/// Always fills all five fields, whatever the source type, unlike PumpDBParam. Each value
		/// already has its default applied by its own property.
		/// </summary>
		internal Hashtable SAreaMgrDBParam
		{
			get
			{
				Hashtable ret = new Hashtable() ;
				ret[ DBConst.dbType ] = SAreaMgrSourceType.ToString() ;
				ret[ DBConst.srvLocation ] = this.SAreaMgrDBServerLocation ;
				ret[ DBConst.dbName ] = this.SAreaMgrDBName ;
				ret[ DBConst.login ] = this.SAreaMgrDBLogin ;
				ret[ DBConst.psw ] = this.SAreaMgrDBPassword ;
				return ret ;
			}
		}

		/// <summary>
		/// Uses the startup path with exactly one separator before the folder name, so C:\App and
		/// C:\App\ both give C:\App\SAProf.
		/// </summary>
		internal static string SAProfDirName
		{
			get
			{
				string path = Application.StartupPath ;
				if( false == path.EndsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) )
					path += System.IO.Path.DirectorySeparatorChar.ToString() ;
				path += "SAProf" ;
				return path ;
			}
		}

		/// <summary>
		/// Works when the row is missing: the getter reads false, and the setter creates the row.
		/// Only a stored 1 counts as true, so "2" reads as false here, unlike the sync-block flags.
		/// </summary>
		internal bool UseWebGate
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.UseWebGate );
					if( row == null || row[ SyncConst.DataSrvConfig.Value] is System.DBNull )
						return false ;
					return Convert.ToInt32( row[ SyncConst.DataSrvConfig.Value] ) == 1 ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.UseWebGate );
					if( row == null )
					{
						row = dataServerConfig.NewRow();
						row[ SyncConst.DataSrvConfig.Key ] = SyncConst.DataSrvConfig.UseWebGate ;
						row[ SyncConst.DataSrvConfig.Value ] = "0" ;
						dataServerConfig.Rows.Add( row ) ;
					}
					row[ SyncConst.DataSrvConfig.Value ] = value ? "1" : "0" ;
				}
			}
		}

		/// <summary>
		/// A missing row or DBNull gives DefaultWebGatePort (81). The setter creates the row when
		/// needed.
		/// </summary>
		internal int WebGatePort
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.WebGatePort );
					if( row == null || row[ SyncConst.DataSrvConfig.Value] is System.DBNull )
						return DefaultWebGatePort ;
					return Convert.ToInt32( row[ SyncConst.DataSrvConfig.Value] ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.WebGatePort );
					if( row == null )
					{
						row = dataServerConfig.NewRow();
						row[ SyncConst.DataSrvConfig.Key ] = SyncConst.DataSrvConfig.WebGatePort ;
						row[ SyncConst.DataSrvConfig.Value] = value.ToString() ;
						dataServerConfig.Rows.Add( row ) ;
					}
					row[ SyncConst.DataSrvConfig.Value ] = value.ToString() ;
				}
			}
		}

		/// <summary>
		/// Same missing-row handling and "only 1 is true" rule as UseWebGate.
		/// </summary>
		internal bool UsePumpChannelCompress
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.UsePumpChannelCompress );
					if( row == null || row[ SyncConst.DataSrvConfig.Value] is System.DBNull )
						return false ;
					return Convert.ToInt32( row[ SyncConst.DataSrvConfig.Value] ) == 1 ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.UsePumpChannelCompress );
					if( row == null )
					{
						row = dataServerConfig.NewRow();
						row[ SyncConst.DataSrvConfig.Key ] = SyncConst.DataSrvConfig.UsePumpChannelCompress ;
						row[ SyncConst.DataSrvConfig.Value ] = "0" ;
						dataServerConfig.Rows.Add( row ) ;
					}
					row[ SyncConst.DataSrvConfig.Value ] = value ? "1" : "0" ;
				}
			}
		}

		/// <summary>
		/// Same missing-row handling and "only 1 is true" rule as UseWebGate.
		/// </summary>
		internal bool IsLockSendRealization
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.IsLockSendRealization );
					if( row == null || row[ SyncConst.DataSrvConfig.Value] is System.DBNull )
						return false ;
					return Convert.ToInt32( row[ SyncConst.DataSrvConfig.Value] ) == 1 ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.IsLockSendRealization );
					if( row == null )
					{
						row = dataServerConfig.NewRow();
						row[ SyncConst.DataSrvConfig.Key ] = SyncConst.DataSrvConfig.IsLockSendRealization ;
						row[ SyncConst.DataSrvConfig.Value ] = "0" ;
						dataServerConfig.Rows.Add( row ) ;
					}
					row[ SyncConst.DataSrvConfig.Value ] = value ? "1" : "0" ;
				}
			}
		}

		/// <summary>
		/// Same missing-row handling and "only 1 is true" rule as UseWebGate.
		/// </summary>
		internal bool IsLockSendNewData
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.IsLockSendNewData );
					if( row == null || row[ SyncConst.DataSrvConfig.Value] is System.DBNull )
						return false ;
					return Convert.ToInt32( row[ SyncConst.DataSrvConfig.Value] ) == 1 ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.IsLockSendNewData );
					if( row == null )
					{
						row = dataServerConfig.NewRow();
						row[ SyncConst.DataSrvConfig.Key ] = SyncConst.DataSrvConfig.IsLockSendNewData ;
						row[ SyncConst.DataSrvConfig.Value ] = "0" ;
						dataServerConfig.Rows.Add( row ) ;
					}
					row[ SyncConst.DataSrvConfig.Value ] = value ? "1" : "0" ;
				}
			}
		}

		/// <summary>
		/// Same missing-row handling and "only 1 is true" rule as UseWebGate.
		/// </summary>
		internal bool UseLoyaltyIntegration
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.UseLoyaltyIntegration );
					if( row == null || row[ SyncConst.DataSrvConfig.Value] is System.DBNull )
						return false ;
					return Convert.ToInt32( row[ SyncConst.DataSrvConfig.Value] ) == 1 ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.UseLoyaltyIntegration );
					if( row == null )
					{
						row = dataServerConfig.NewRow();
						row[ SyncConst.DataSrvConfig.Key ] = SyncConst.DataSrvConfig.UseLoyaltyIntegration ;
						row[ SyncConst.DataSrvConfig.Value ] = "0" ;
						dataServerConfig.Rows.Add( row ) ;
					}
					row[ SyncConst.DataSrvConfig.Value ] = value ? "1" : "0" ;
				}
			}
		}

		/// <summary>
		/// Defaults to 14 when the row is missing or DBNull. The setter stores the int itself
		/// rather than its text, and the getter's Convert.ToInt32 reads either form.
		/// </summary>
		internal int GoodsRefundPeriod
		{
			get
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.GoodsRefundPeriod );
					if( row == null || row[ SyncConst.DataSrvConfig.Value] is System.DBNull )
						return 14 ;
					return Convert.ToInt32( row[ SyncConst.DataSrvConfig.Value] ) ;
				}
			}
			set
			{
				lock( dataServerConfig )
				{
					DataRow row = dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.GoodsRefundPeriod );
					if( row == null )
					{
						row = dataServerConfig.NewRow();
						row[ SyncConst.DataSrvConfig.Key ] = SyncConst.DataSrvConfig.GoodsRefundPeriod ;
						row[ SyncConst.DataSrvConfig.Value ] = "14" ;
						dataServerConfig.Rows.Add( row ) ;
					}
					row[ SyncConst.DataSrvConfig.Value ] = value  ;
				}
			}
		}

		/// <summary>
		/// Built anew on each read. It has fixed pool size, queue size and mode, an empty IP
		/// filter, an empty plugin ID list and one plugin type entry paired with 3. Only the port
		/// comes from stored settings, through WebGatePort.
		/// </summary>
		internal ServiceSettings WebGateSettings
		{
			get
			{
                ServiceSettings settings = new ServiceSettings();
                settings.HttpProviderID = "27B1B6B6-172E-40a6-A27D-E2D536FA3C98";
				settings.IPFilter = new IPAddress[0];
                settings.Mode = PoolMode.Synchronous;
                settings.PluginIDList = new string[] { };
                settings.PluginTypeList = new KeyValuePair<string, int>[] { new KeyValuePair<string, int>("74A3EC1C-C507-4bb9-B955-0170D168D182", 3) };
                settings.PoolSize = 3;
                settings.ServerPort = this.WebGatePort;
                settings.QueueSize = 100;

                return settings;
			}
		}

		/// <summary>
		/// Returns a fixed identifier string on every read; nothing is stored.
		/// </summary>
		internal string GZipProviderID
		{
			get
			{
				return "F4899291-97EE-491f-835A-AFFFFF47B515" ;
			}
		}

		/// <summary>
		/// Copies the SMTP server, sender, recipient and repeat time from dataServerConfig into the
		/// settings file under fixed names, writing empty text for DBNull. The first three rows
		/// must exist.
		/// </summary>
		private void MakeMailConfigFile()
		{
			DataRow row = this.dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.SmtpSrv );
			object val = null ;
			string strVal = "" ;
			val = row[ SyncConst.DataSrvConfig.Value ];
			if( val is System.DBNull  )
				strVal = "" ;
			else
				strVal = (string)val ;
			FileSettings.SetParameter( "SMTPServer", strVal, false, "" ) ;

			row = this.dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.EmailFrom );
			val = row[ SyncConst.DataSrvConfig.Value ];
			if( val is System.DBNull  )
				strVal = "" ;
			else
				strVal = (string)val ;
			FileSettings.SetParameter( "EMailFrom", strVal, false, "" ) ;

			row = this.dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.EmailTo );
			val = row[ SyncConst.DataSrvConfig.Value ];
			if( val is System.DBNull  )
				strVal = "" ;
			else
				strVal = (string)val ;
			FileSettings.SetParameter( "EMailTo", strVal, false, "" ) ;

			row = this.dataServerConfig.Rows.Find( SyncConst.DataSrvConfig.EmailMessageRepeatTime );
			// A missing repeat-time row is added to the table with a DBNull value, so the file
			// receives "60" and the row stays in the in-memory table.
			if ( row == null )
			{
				row = this.dataServerConfig.NewRow() ;
				row[ SyncConst.DataSrvConfig.Key ] = SyncConst.DataSrvConfig.EmailMessageRepeatTime ;
				this.dataServerConfig.Rows.Add( row );
			}
			val = row[ SyncConst.DataSrvConfig.Value ];
			if( val != null && val is System.DBNull == false )
				strVal = (string)val ;
			else
				strVal = "60" ;
			FileSettings.SetParameter( "EMailMessageRepeatTime", strVal, false, "" ) ;
		}

		private DataTable GetSyncParam( int profileID )
		{
			return null;
		}
		private DataTable GetPumpParam( int profileID )
		{
			return null;
		}

		/// <summary>
		/// Queries the highest update number recorded for the named directory and returns one more,
		/// so 41 gives 42. Quotes in the name are doubled before it enters the SQL text, and a null
		/// name becomes empty.
		/// </summary>
		private int GetNextUpdateNum( string dirName )
		{
			string sqlQuery = string.Format( @"select max({1}) from {0} where {2}='{3}'", 
				SyncConst.DataSyncDirs.TableName,
				SyncConst.DataSyncDirs.UpdateNum,
				SyncConst.DataSyncDirs.DirName,
				( dirName ?? "" ).Replace( "'", "''" ) ) ;

			lock( this.baseMediator )
			{
				// The mediator must also implement IMPDbCommandExecuter, because the result of the
				// as-cast is used without a null check.
				IMPDbCommandExecuter cmdExecuter = this.baseMediator as IMPDbCommandExecuter ;
				object maxNum = cmdExecuter.GetScalar( sqlQuery ) ;
				// A DBNull result means no matching directory row, and it raises an MPDbException
				// instead of starting numbering from 1.
				if( maxNum is System.DBNull )
				{
					// не обнаружено записи о директории...
					string msg = string.Format( CultureStrings.RecordNotFound, 
						SyncConst.DataSyncDirs.TableName, SyncConst.SAMgrAction.TableName ) ;
					throw new MPDbException( msg ) ;
				}
				
				return Convert.ToInt32( maxNum ) + 1 ;
			}
		}

		/// <summary>
		/// Sets the update number of the directory row that matches the name, using the same quote
		/// doubling as GetNextUpdateNum.
		/// </summary>
		private void SetUpdateNumForDataSyncDirs( string dirName, int updateNum )
		{
			string rowFilter = string.Format
				( "{0}='{1}'",  SyncConst.DataSyncDirs.DirName, ( dirName ?? "" ).Replace( "'", "''" )  ) ;
			Hashtable fldsForUpdate = new Hashtable() ;
			fldsForUpdate[ SyncConst.DataSyncDirs.UpdateNum ] = updateNum.ToString() ;

			lock( this.baseMediator )
			{
				this.baseMediator.ModifyDir( SyncConst.DataSyncDirs.TableName, fldsForUpdate, rowFilter ) ;
			}
		}

		/// <summary>
		/// Adds a new row to table, copying values from row into the columns both tables share by
		/// name; columns found only in table keep their defaults. A row that already belongs to
		/// table is left alone, so a row is never copied into its own table.
		/// </summary>
		private void ImportRowToTable( DataTable table, DataRow row )
		{
			// проверка на принадлежность таблице...
			if( row.Table == table )
				return ;

			DataRow newRow = table.NewRow() ;
			// Columns are driven by the target table, so extra columns of the source row, such as
			// a display description, are dropped.
			foreach( DataColumn col in table.Columns )
			{
				// проверка: существует ли колонка-заимствование в необходимой таблице
				if( false == row.Table.Columns.Contains( col.ColumnName ) )
					continue ;

				newRow[ col.ColumnName ] = row[ col.ColumnName ] ;			
			}
		
			table.Rows.Add( newRow ) ;
		}
	}
}
