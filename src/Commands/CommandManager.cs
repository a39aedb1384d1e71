/*
 * Keeps the running commands as a stack in a list whose last item is the active command. Add
 * suspends the current top before pushing, and Remove and RemoveAt resume whatever ends up on top.
 * When Add or Remove handle a command flagged SelectCommand, they skip the suspend or resume step.
 * Every flag check casts the item to AbstractCommand, so items must be of that type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Commands;

public class CommandManager : ICommandManager
{
    private List<ICommand> commandList;

    public CommandManager()
    {
        commandList = new List<ICommand>();
    }

    /// <summary>
    /// Returns null on an empty stack rather than throwing.
    /// </summary>
    public ICommand Last
    {
        get
        {
            if (commandList.Count != 0)
            {
                return commandList[commandList.Count - 1];
            }
            return null;
        }
    }

    public IEnumerator GetEnumerator()
    {
        return commandList.GetEnumerator();
    }

    public virtual IEnumerator<ICommand> GetEnumeratorT()
    {
        return commandList.GetEnumerator();
    }

    IEnumerator<ICommand> System.Collections.Generic.IEnumerable<ICommand>.GetEnumerator()
    {
        return GetEnumeratorT();
    }

    public int Count => commandList.Count;
    public bool IsReadOnly
    {
        [return: MarshalAs(UnmanagedType.U1)] get => false;
    }

    /// <summary>
    /// A command flagged SelectCommand is pushed without suspending the top, so the command beneath
    /// keeps running under the selection.
    /// </summary>
    public void Add(ICommand item)
    {
        if (!((AbstractCommand)item).CommandFlag.HasFlag(CommandFlags.SelectCommand) && commandList.Count > 0)
        {
            commandList[commandList.Count - 1].Suspend();
        }
        commandList.Add(item);
    }


    public void Clear()
    {
        commandList.Clear();
    }


    [return: MarshalAs(UnmanagedType.U1)]
    public bool Contains(ICommand item)
    {
        return commandList.Contains(item);
    }

    public void CopyTo(ICommand[] array, int arrayIndex)
    {
        commandList.CopyTo(array, arrayIndex);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Remove(ICommand item)
    {
        var count = commandList.Count;

        if (count == 0) return false;
        var command = commandList[commandList.Count - 1];
        if (command != item)
        {
            // An item that is not on top is removed with no resume, except when it sits just below
            // a GeometrySelector on top. For [A, B, selector], Remove(B) leaves [A, selector] and
            // resumes the selector, while Remove(A) resumes nothing.
            if (command.GetType() != typeof(GeometrySelector) || count < 2 || commandList[count - 2] != item)
            {
                return commandList.Remove(item);
            }
            commandList.Remove(item);
            if (!((AbstractCommand)item).CommandFlag.HasFlag(CommandFlags.SelectCommand) && commandList.Count > 0)
            {
                commandList[commandList.Count - 1].Resume();
            }
            return true;
        }
        if (!commandList.Remove(item))
        {
            return false;
        }
        // Removing the top resumes the new top, unless the removed item is a select command, which
        // never suspended it.
        if (!((AbstractCommand)item).CommandFlag.HasFlag(CommandFlags.SelectCommand) && commandList.Count > 0)
        {
            commandList[commandList.Count - 1].Resume();
        }
        return true;
    }

    public ICommand this[int index]
    {
        get => commandList[index];
        set => commandList[index] = value;
    }

    public int IndexOf(ICommand item)
    {
        return commandList.IndexOf(item);
    }

    /// <summary>Inserting on top is an Add (the command beneath is suspended); lower down nothing is suspended.</summary>
    public void Insert(int index, ICommand item)
    {
        if (index == commandList.Count)
        {
            Add(item);
            return;
        }
        commandList.Insert(index, item);
    }

    public void RemoveAt(int index)
    {
        commandList.RemoveAt(index);
        // Resumes the new top whatever its flags, even when the removed index was not the top.
        if (commandList.Count > 0)
        {
            commandList[commandList.Count - 1].Resume();
        }
    }

    /// <summary>
    /// Walks down from the top and returns the first command that lacks at least one bit of flags.
    /// With flags set to SelectCommand and the stack [A, selector], it returns A. Passing no flags
    /// returns null, because HasFlag of zero is always true.
    /// </summary>
    public virtual ICommand? GetLastCommand(CommandFlags flags)
    {
        var index = commandList.Count - 1;
        while (index >= 0)
        {
            var abstractCommand = (AbstractCommand)commandList[index];
            if (!abstractCommand.CommandFlag.HasFlag(flags))
            {
                return abstractCommand;
            }
            index--;
        }
        return null;
    }
}
