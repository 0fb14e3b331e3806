// Placeholders for the game's own namespaces that files import and never use.
namespace UTools { }
namespace AttributeTool { }
namespace CNAttributeTool { }
namespace Tanks.GameDataManager.Pay { }
