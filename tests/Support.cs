using System;
using System.Diagnostics;
using System.IO;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;
using UngodlyGFX;
using Xunit;

// The engine and the plug-in keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Runs the host example as a player starts it: its own process and working directory, commands on stdin.</summary>
    public static class HostRun
    {
        /// <summary>The plug-in's config file as the last run left it, or null.</summary>
        public static string LastConfig;

        /// <summary>The host's standard output after the commands and a final quit. The config text, when given, is
        /// the plug-in's config file before it loads ("[Section]" and "Key = value" lines).</summary>
        public static string Run(string config, params string[] commands)
        {
            var dir = Directory.CreateTempSubdirectory("ungodlygfx-").FullName;
            var path = Path.Combine(dir, "BepInEx", "config", Plugin.Guid + ".cfg");
            if (config != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, config);
            }
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
            {
                WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            using var host = Process.Start(start);
            var error = host.StandardError.ReadToEndAsync();
            host.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            Assert.True(host.WaitForExit(60000), "host did not stop");
            Assert.Equal("", error.Result);
            LastConfig = File.Exists(path) ? File.ReadAllText(path) : null;
            Directory.Delete(dir, true);
            return output;
        }
    }

    /// <summary>For the rule tests: a fresh engine and both configs bound to a new file, without a level.</summary>
    public static class Fresh
    {
        public static ConfigFile Bind(string config = null)
        {
            Engine.Reset();
            var path = Path.Combine(Directory.CreateTempSubdirectory("ungodlygfx-").FullName, "test.cfg");
            if (config != null) File.WriteAllText(path, config);
            var file = new ConfigFile(path);
            Cfg.Init(file);
            Plugin.Cfg = new PluginConfig(file);
            Plugin.L = new ManualLogSource("test");
            return file;
        }
    }
}
