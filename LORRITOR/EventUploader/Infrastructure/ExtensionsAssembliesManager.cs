/*
 * Caches the assemblies loaded in the current AppDomain, taking the list on the first
 * GetDynamicType call or on RefreshAssemblyList. It searches them in order for a type with the
 * given full name. An assembly loaded after the list was taken is found only after a refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LORRITOR.EventUploader.Infrastructure.Interfaces;

namespace LORRITOR.EventUploader.Infrastructure;

/// <summary>
/// Finds the plug-in types by their full names in the assemblies loaded into the program.
/// </summary>
public class ExtensionsAssembliesManager : IExtensionsAssembliesManager
{
    public List<Assembly> AssembliesList { get; set; }

    public void RefreshAssemblyList()
    {
        LoadAssemblyList();
    }

    public void LoadAssemblyList()
    {
        AssembliesList = AppDomain.CurrentDomain.GetAssemblies().ToList();
    }

    public Type GetDynamicType(string typeName)
    {
        if (AssembliesList == null)
        {
            LoadAssemblyList();
        }

        // Assembly.GetType returns null when the name is absent, so a name found in no assembly
        // ends in TypeLoadException.
        return AssembliesList.Select(o => o.GetType(typeName)).FirstOrDefault(o => o != null)
               ?? throw new TypeLoadException($"No plug-in type {typeName}");
    }
}
