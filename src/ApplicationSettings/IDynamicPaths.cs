/*
 * Exposes three read-only paths: installation, application assembly and application data.
 */
namespace AcsConfig.ApplicationSettings
{
    public interface IDynamicPaths
    {
        string InstallationPath { get; }

        string ApplicationAssemblyPath { get; }

        string ApplicationDataPath { get; }
    }
}
