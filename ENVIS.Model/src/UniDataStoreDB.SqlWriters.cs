/*
 * Writes configuration records, users, groups and their link rows to SQL Server tables, running
 * every command on the connection and transaction the caller passes in, so the caller decides
 * whether the writes commit or roll back together. Most link writers can first delete a parent's
 * existing rows and then insert the new set in the same command batch, using one multi-row VALUES
 * list. AddGroup inserts the group row and then calls AddRoles, AddCfgs and AddFilters in that
 * order without deleting anything.
 */
using DevExpress.Xpo;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;

namespace ENVIS.Model {
    public partial class UniDataStoreDB : UniDataStore {

        #region CfgData

        private void ModCfgData( CfgData cfg, SqlConnection sc, SqlTransaction tr ) {
            // A null Name means the Name column is left out of the SET list, so the stored name is
            // kept; any non-null value, including an empty string, overwrites it.
            bool rename = cfg.Name == null;
            // Concatenating a null string adds nothing, so the SQL simply skips ",Name = @n" when
            // rename is true.
            using( SqlCommand comm = new SqlCommand( "UPDATE dbo.ENVCfg SET Type=@y" + ( rename ? null : ",Name = @n" )
                                                     + ",Data=@d,State=@s,Result=@r,Created=@t,CreatedBy=@u,Modified=@tm,ModifiedBy=@um,ModifiedS=@ts,ModifiedSBy=@us "
                                                     + " WHERE Id=@c", sc, tr ) ) {
                comm.Parameters.Add( "@c", SqlDbType.UniqueIdentifier ).Value = cfg.Id;
                comm.Parameters.Add( "@y", SqlDbType.Int ).Value = (int)cfg.Type;
                // @n is only bound when it appears in the SQL; adding it when the Name column is
                // skipped is avoided by the same flag.
                if( !rename ) comm.Parameters.Add( "@n", SqlDbType.NVarChar, 128 ).Value = cfg.Name;
                // Data and State both go through ZIP and then GetSQL before being bound as
                // VarBinary.
                comm.Parameters.Add( "@d", SqlDbType.VarBinary ).Value = GetSQL( ZIP( cfg.Data ) );
                comm.Parameters.Add( "@s", SqlDbType.VarBinary ).Value = GetSQL( ZIP( cfg.State ) );
                comm.Parameters.Add( "@r", SqlDbType.Int ).Value = (int)cfg.Result;
                comm.Parameters.Add( "@t", SqlDbType.DateTime2 ).Value = cfg.Created;
                // The three user columns go through GetSQLID rather than being bound directly.
                comm.Parameters.Add( "@u", SqlDbType.UniqueIdentifier ).Value = GetSQLID( cfg.CreatedBy );
                comm.Parameters.Add( "@tm", SqlDbType.DateTime2 ).Value = cfg.Modified;
                comm.Parameters.Add( "@um", SqlDbType.UniqueIdentifier ).Value = GetSQLID( cfg.ModifiedBy );
                comm.Parameters.Add( "@ts", SqlDbType.DateTime2 ).Value = cfg.ModifiedS;
                comm.Parameters.Add( "@us", SqlDbType.UniqueIdentifier ).Value = GetSQLID( cfg.ModifiedSBy );
                comm.ExecuteNonQuery();
            }
        }

        private void SaveCfgCfg( CfgData cfg, bool removeOld, SqlConnection sc, SqlTransaction tr ) {
            // The delete and the insert form one batch so they run as a single command; += on a
            // null string yields just the insert text when removeOld is false.
            string sql = removeOld ? "DELETE FROM dbo.ENVCfgCfg WHERE ParentId=@p;" : null;
            // For child ids A and B this builds "VALUES(@p,'A'),(@p,'B')", so @p is bound once and
            // reused in every row.
            if( cfg.SubCfgs != null && cfg.SubCfgs.Length > 0 )
                sql += "INSERT INTO dbo.ENVCfgCfg(ParentId,ChildId) VALUES(@p,'"
                    + string.Join( "'),(@p,'", cfg.SubCfgs.Select( a => a.Id ) )
                    + "')";
            // sql stays null when removeOld is false and there are no children, and then no
            // command is sent.
            if( sql != null ) {
                using( SqlCommand comm = new SqlCommand( sql, sc, tr ) ) {
                    comm.Parameters.Add( "@p", SqlDbType.UniqueIdentifier ).Value = cfg.Id;
                    comm.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #region Grup

        private void NewUser( UserK u, SqlConnection sc, SqlTransaction tr ) {
            using( SqlCommand comm = new SqlCommand( "INSERT INTO dbo.ENVUser(Id,Login,Password) VALUES(@i,@l,@p)", sc, tr ) ) {
                comm.Parameters.Add( "@i", SqlDbType.UniqueIdentifier ).Value = u.ID;
                comm.Parameters.Add( "@l", SqlDbType.NVarChar, 128 ).Value = u.Login;
                // HK is bound as fixed 32-byte binary into the Password column.
                comm.Parameters.Add( "@p", SqlDbType.Binary, 32 ).Value = u.HK;
                comm.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Only Password changes, and the affected-row count is not checked, so an unknown Id
        /// updates nothing without error.
        /// </summary>
        private void ChangePSW( UserK u, SqlConnection sc, SqlTransaction tr ) {
            using( SqlCommand comm = new SqlCommand( "UPDATE dbo.ENVUser SET Password=@p WHERE Id=@i", sc, tr ) ) {
                comm.Parameters.Add( "@i", SqlDbType.UniqueIdentifier ).Value = u.ID;
                comm.Parameters.Add( "@p", SqlDbType.Binary, 32 ).Value = u.HK;
                comm.ExecuteNonQuery();
            }
        }

        private void AddRoles( Guid g, IEnumerable<(Guid Role, Guid User)> roles, bool removeOld, SqlConnection sc, SqlTransaction tr ) {
            string sql = removeOld ? "DELETE FROM dbo.ENVUserRelation WHERE GroupId=@g;" : null;
            if( roles != null ) {
                // Each tuple is written as User then Role to match the column order UserId,RoleId.
                // Roles (R1,U1) and (R2,U2) give "VALUES (@g,'U1','R1'),(@g,'U2','R2')".
                var s = string.Join( "),(@g,", roles.Select( a => string.Format( "'{0}','{1}'", a.User, a.Role ) ) );
                // An empty sequence joins to an empty string, so no INSERT is added.
                if( !string.IsNullOrEmpty( s ) )
                    sql += "INSERT INTO dbo.ENVUserRelation(GroupId,UserId,RoleId) VALUES (@g," + s + ")";
            }
            // This check skips the command both when removeOld is false and when there are no rows
            // to insert.
            if( !string.IsNullOrEmpty( sql ) ) {
                using( SqlCommand comm = new SqlCommand( sql, sc, tr ) ) {
                    comm.Parameters.Add( "@g", SqlDbType.UniqueIdentifier ).Value = g;
                    comm.ExecuteNonQuery();
                }
            }
        }

        private void AddCfgs( Guid g, IEnumerable<Guid> cfgs, bool removeOld, SqlConnection sc, SqlTransaction tr ) {
            string sql = removeOld ? "DELETE FROM dbo.ENVCfgGroup WHERE GroupId=@g;" : null;
            if( cfgs != null ) {
                // Guids join in their default string form; ids G1 and G2 give "VALUES
                // (@g,'G1'),(@g,'G2')".
                var s = string.Join( "'),(@g,'", cfgs );
                if( !string.IsNullOrEmpty( s ) )
                    sql += "INSERT INTO dbo.ENVCfgGroup(GroupId,CfgId) VALUES (@g,'" + s + "')";
            }
            if( !string.IsNullOrEmpty( sql ) ) {
                using( SqlCommand comm = new SqlCommand( sql, sc, tr ) ) {
                    comm.Parameters.Add( "@g", SqlDbType.UniqueIdentifier ).Value = g;
                    comm.ExecuteNonQuery();
                }
            }
        }

        private void AddSubgroups( Guid g, IEnumerable<Guid> subgs, bool removeOld, SqlConnection sc, SqlTransaction tr ) {
            string sql = removeOld ? "DELETE FROM dbo.ENVGroupTree WHERE ParentId=@g;" : null;
            if( subgs != null ) {
                // Works like AddCfgs, but on ENVGroupTree with the group as ParentId.
                var s = string.Join( "'),(@g,'", subgs );
                if( !string.IsNullOrEmpty( s ) )
                    sql += "INSERT INTO dbo.ENVGroupTree(ParentId,ChildId) VALUES (@g,'" + s + "')";
            }
            if( !string.IsNullOrEmpty( sql ) ) {
                using( SqlCommand comm = new SqlCommand( sql, sc, tr ) ) {
                    comm.Parameters.Add( "@g", SqlDbType.UniqueIdentifier ).Value = g;
                    comm.ExecuteNonQuery();
                }
            }
        }

        private void AddFilters( Guid g, IEnumerable<ArchiveFilter> filters, bool removeOld, SqlConnection sc, SqlTransaction tr ) {
            // The delete runs before any insert, so the new filters are never removed by it.
            if( removeOld ) {
                using( SqlCommand comm = new SqlCommand( "DELETE FROM dbo.ENVFilter WHERE GroupId=@g;", sc, tr ) ) {
                    comm.Parameters.Add( "@g", SqlDbType.UniqueIdentifier ).Value = g;
                    comm.ExecuteNonQuery();
                }
            }
            if( filters != null ) {
                // Each filter gets its own command and a server-generated Id from NEWID().
                foreach( var a in filters ) {
                    using( SqlCommand comm = new SqlCommand( "INSERT INTO dbo.ENVFilter(Id,GroupId,RecordId,Archive,Data) VALUES (NEWID(),@g,@r,@a,@d)", sc, tr ) ) {
                        comm.Parameters.Add( "@g", SqlDbType.UniqueIdentifier ).Value = g;
                        comm.Parameters.Add( "@r", SqlDbType.Int ).Value = a.recID;
                        // An arch of 255 is stored as NULL; any other value is stored as given.
                        comm.Parameters.Add( "@a", SqlDbType.TinyInt ).Value = a.arch == 255 ? DBNull.Value : (object)a.arch;
                        comm.Parameters.Add( "@d", SqlDbType.VarBinary ).Value = GetSQL( a.data );
                        comm.ExecuteNonQuery();
                    }
                }
            }
        }

        private void AddGroup( Guid g, string name, IEnumerable<(Guid Role, Guid User)> roles, IEnumerable<Guid> cfgs, IEnumerable<ArchiveFilter> filters, SqlConnection sc, SqlTransaction tr ) {
            using( SqlCommand comm = new SqlCommand( "INSERT INTO dbo.ENVGroup(Id,Name) VALUES (@g,@n)", sc, tr ) ) {
                comm.Parameters.Add( "@g", SqlDbType.UniqueIdentifier ).Value = g;
                comm.Parameters.Add( "@n", SqlDbType.NVarChar, 128 ).Value = GetSQL( name );
                comm.ExecuteNonQuery();
            }
            // A new group has no link rows yet, so removeOld is false and only inserts are issued;
            // subgroups are not written here.
            AddRoles( g, roles, false, sc, tr );
            AddCfgs( g, cfgs, false, sc, tr );
            AddFilters( g, filters, false, sc, tr );
        }
        #endregion

    }
}
