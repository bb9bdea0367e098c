// Stand-in for Cimetrix CIMControlFramework's configuration service, which these machines lack.
// It is not Cimetrix's code: it reads the equipment's parameters as name=value lines from the
// plain text file Configuration.txt in the working directory.
namespace Cimetrix.CimControlFramework.Configuration
{
    using System;
    using System.Globalization;
    using System.IO;

    public interface IConfigurationClientService
    {
        T GetParameterValue<T>(string name, T defaultValue);
    }

    public class ConfigurationClientService : IConfigurationClientService
    {
        public const string FileName = "Configuration.txt";

        /// <summary>
        /// The parameter's value converted to T; the default where the file or the name is not there.
        /// </summary>
        public T GetParameterValue<T>(string name, T defaultValue)
        {
            if (!File.Exists(FileName))
            {
                return defaultValue;
            }

            foreach (var line in File.ReadAllLines(FileName))
            {
                var separator = line.IndexOf('=');
                if (separator > 0 && line.Substring(0, separator).Trim() == name)
                {
                    return (T)Convert.ChangeType(line.Substring(separator + 1).Trim(), typeof(T), CultureInfo.InvariantCulture);
                }
            }

            return defaultValue;
        }
    }
}
