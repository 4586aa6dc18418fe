// Stands in for the system's web API server, which is not part of this code: a self-hosted Nancy
// program (run under Mono) serving under /api/ what Syvotix.MedicalExamination.Api.Client calls,
// each call handed on to this project's business logic (SolveTec) over the database of its .config.
using System;
using System.Configuration;
using System.Threading;
using Nancy.Hosting.Self;
using Syvotix.DataAccess.Provider;
using Syvotix.DataAccess.Provider.Enumeration;

namespace ApiService
{
    public static class Program
    {
        public static void Main()
        {
            DataBase.DataAccessType = EDataAccessType.NPoco;
            DataBase.DatabaseType = EDatabaseType.PostgreSQL;
            DataBase.ConnectionString = ConfigurationManager.ConnectionStrings["Backend"].ConnectionString;

            var url = new Uri(ConfigurationManager.AppSettings["Url"]);
            using (var host = new NancyHost(new HostConfiguration { UrlReservations = new UrlReservations { CreateAutomatically = true } }, url))
            {
                host.Start();
                Console.WriteLine("API stand-in listening on " + url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
