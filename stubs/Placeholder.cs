// Stand-in for XNA 3.1 (which can't be had here): namespaces that the project's files only import.
namespace Microsoft.Xna.Framework.Audio { internal class Placeholder { } }
namespace Microsoft.Xna.Framework.Media { internal class Placeholder { } }
namespace Microsoft.Xna.Framework.GamerServices { internal class Placeholder { } }
namespace Microsoft.Xna.Framework.Net { internal class Placeholder { } }
namespace Microsoft.Xna.Framework.Storage { internal class Placeholder { } }
