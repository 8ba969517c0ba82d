/*
 * Downloads a deployed SSIS project and returns every file inside it as text. It opens a
 * connection to the named catalog database, calls catalog.get_project for the folder and project,
 * and reads the returned bytes as a zip archive, mapping each entry's path to its contents. The
 * single shared instance keeps no state between calls.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using Microsoft.Data.SqlClient;

namespace Ixvatro.Biml.SsisImporter.Catalog
{
    /// <summary>
    /// Fetches a deployed project from an SSIS catalog (the SSISDB database of a SQL Server):
    /// catalog.get_project returns the project's deployment archive, whose entries are returned
    /// as text by path, as an .ispac file gives them.
    /// </summary>
    public class SsisProjectCatalogDelegator
    {
        private static readonly SsisProjectCatalogDelegator Instance = new SsisProjectCatalogDelegator();

        public static SsisProjectCatalogDelegator GetInstance()
        {
            return Instance;
        }

        public Dictionary<string, string> GetProjectFiles(string serverConnectionString, string catalogName, string folderName, string projectName)
        {
            // InitialCatalog replaces any database named in the server connection string, so
            // get_project is resolved inside catalogName.
            var builder = new SqlConnectionStringBuilder(serverConnectionString) { InitialCatalog = catalogName };
            byte[] projectStream;
            using (var connection = new SqlConnection(builder.ConnectionString))
            using (var command = new SqlCommand("[catalog].[get_project]", connection) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.Add("@folder_name", SqlDbType.NVarChar, 128).Value = folderName;
                command.Parameters.Add("@project_name", SqlDbType.NVarChar, 128).Value = projectName;
                connection.Open();
                // ExecuteScalar takes the first column of the first row, the project archive
                // bytes; the connection closes before the archive is unpacked, so only the bytes
                // stay in memory.
                projectStream = (byte[])command.ExecuteScalar();
            }

            var files = new Dictionary<string, string>();
            using (var archive = new ZipArchive(new MemoryStream(projectStream), ZipArchiveMode.Read))
            {
                foreach (var entry in archive.Entries)
                {
                    // Every entry is read as text, with StreamReader picking the encoding from a
                    // byte order mark and otherwise reading UTF-8.
                    using (var reader = new StreamReader(entry.Open()))
                    {
                        // Assigning through the indexer means a second entry with the same
                        // FullName replaces the first instead of throwing.
                        files[entry.FullName] = reader.ReadToEnd();
                    }
                }
            }

            return files;
        }
    }
}
