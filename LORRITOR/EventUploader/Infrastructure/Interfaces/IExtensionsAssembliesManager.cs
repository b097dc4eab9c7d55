/*
 * Declares a manager that loads or refreshes a list of extension assemblies and looks up types by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LORRITOR.EventUploader.Infrastructure.Interfaces;

public interface IExtensionsAssembliesManager
{
   void RefreshAssemblyList();
   void LoadAssemblyList();
   Type GetDynamicType(string typeName);
   List<Assembly> AssembliesList { get; set; }
}
