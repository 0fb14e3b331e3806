// Placeholders for outside assets' namespaces that the game imports and never uses: one empty type each, so the imports resolve.
namespace NotchSolution { public static class Placeholder { } }
namespace PigeonCoopToolkit.Effects.Trails { public static class Placeholder { } }
namespace AssetBundles { public static class Placeholder { } }
namespace rtools { public static class Placeholder { } }
namespace PrinoZo { public static class Placeholder { } }
namespace ModelWithFullFunc { public static class Placeholder { } }
namespace UIAnimation { public static class Placeholder { } }
