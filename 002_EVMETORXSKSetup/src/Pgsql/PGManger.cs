using System;
using System.Diagnostics;
using System.IO;
using EVMETOR.XSK.Setup;

namespace EVMETOR.XSK.Setup.Pgsql
{
    /// <summary>
    /// The store database on the till's PostgreSQL server. The connection values are this setup's
    /// own (the README lists them); DBName from the Uninstall key wins when it is set.
    /// </summary>
    public class PGManger
    {
        public string Host = "127.0.0.1";
        public int Port = 5433;
        public string User = "postgres";
        public string Password = "postgres";
        public string Database = string.IsNullOrEmpty(SetupConfig.DBName) ? "evmetor" : SetupConfig.DBName;

        /// <summary>
        /// Dumps the database into bakFile (pg_dump custom format) with the pg_dump of pgBinDir,
        /// or the one on PATH when that folder has none. Throws when pg_dump fails.
        /// </summary>
        public void PgsqlBak(string bakFile, string pgBinDir)
        {
            string pgDump = "pg_dump";
            foreach (string name in new[] { "pg_dump.exe", "pg_dump" })
            {
                if (!string.IsNullOrEmpty(pgBinDir) && File.Exists(Path.Combine(pgBinDir, name)))
                {
                    pgDump = Path.Combine(pgBinDir, name);
                    break;
                }
            }
            ProcessStartInfo psi = new ProcessStartInfo(pgDump,
                string.Format("-h {0} -p {1} -U {2} -F c -f \"{3}\" {4}", Host, Port, User, bakFile, Database));
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.RedirectStandardError = true;
            psi.EnvironmentVariables["PGPASSWORD"] = Password;
            using (Process process = Process.Start(psi))
            {
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new Exception("pg_dump: " + error);
                }
            }
        }
    }
}

namespace EVMETOR.PGSQLServer
{
}
