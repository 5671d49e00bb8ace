// A plain stand-in for the host program's Soneta.Business assembly, which can't be had:
// only the members that the add-on calls.
using System;

namespace Soneta.Business
{
    public class Context
    {
    }

    public class ContextBase
    {
        public ContextBase(Context context)
        {
        }
    }

    /// <summary>
    /// Marks the worker's property that the host fills with the rows the user selected.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ContextAttribute : Attribute
    {
    }

    /// <summary>
    /// Registers a worker on the rows of a data type: the host offers the worker's actions there.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class WorkerAttribute : Attribute
    {
        public WorkerAttribute(Type worker, Type data)
        {
            WorkerType = worker;
            DataType = data;
        }

        public Type WorkerType { get; }
        public Type DataType { get; }
    }
}

namespace Soneta.Business.UI
{
    [Flags]
    public enum ActionMode
    {
        SingleSession = 1,
        ConfirmSave = 2,
        Progress = 4
    }

    /// <summary>
    /// Marks a worker's method as an action in the host's menu, under the given path.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ActionAttribute : Attribute
    {
        public ActionAttribute(string path)
        {
        }

        public ActionMode Mode { get; set; }
    }
}
