// Stand-in for PostSharp (not served here): the namespaces that the code imports without using a
// type from them.
namespace PostSharp.Aspects { }
namespace PostSharp.Aspects.Advices { }
namespace PostSharp.Extensibility { }
namespace PostSharp.Serialization { }
namespace PostSharp.Patterns.Contracts { }
namespace PostSharp.Patterns.Model { }
namespace PostSharp.Patterns.Threading { }
namespace PostSharp.Patterns.Diagnostics.Custom.Arguments { }
