/*
 * Command list contract that adds a Last property and a lookup of the last command by
 * CommandFlags.
 */
using System.Collections.Generic;
using System.Reflection;

namespace BravaZa.GeoCAD.Interfaces
{
    [DefaultMember("Item")]
    public interface ICommandManager : IList<ICommand>
    {
        ICommand Last { get; }

        ICommand GetLastCommand(CommandFlags flags);
    }
}
