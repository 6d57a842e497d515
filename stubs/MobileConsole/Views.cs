// Stand-in for Mobile Console's views and nodes: a ViewBuilder's nodes are built into node views when the view is shown; node views take the user's clicks, text and choices and fire the node's callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MobileConsole.UI
{
    public class ViewBuilder
    {
        private LogConsole _console;
        public string name;
        public Node[] nodes;
        /// <summary>Stand-in only: the shown node views (built by LogConsole.Show), top level first.</summary>
        public readonly List<NodeView> views = new List<NodeView>();

        /// <summary>Setting the console shows the view in it.</summary>
        public LogConsole console
        {
            get => _console;
            set { _console = value; value?.Show(this); }
        }

        /// <summary>Stand-in only: (re)builds the node views from the nodes.</summary>
        public void Build()
        {
            views.Clear();
            foreach (Node n in nodes ?? new Node[0]) if (n != null) views.Add(n.CreateView(null));
        }

        /// <summary>Stand-in only: the first shown node view with this name, depth first.</summary>
        public T Find<T>(string name) where T : NodeView => views.Select(v => v.Find(name) as T).FirstOrDefault(v => v != null);
        public NodeView Find(string name) => Find<NodeView>(name);
    }

    public class Node
    {
        public string name;
        public Node parent;
        public List<Node> children = new List<Node>();

        public virtual NodeView CreateView(Node parent) => Fill(new NodeView(), parent);

        protected T Fill<T>(T view, Node parent) where T : NodeView
        {
            view.node = this;
            view.name = name;
            view.parent = parent;
            parent?.children.Add(view);
            return view;
        }

        public Node Find(string name) => this.name == name ? this : children.Select(c => c.Find(name)).FirstOrDefault(c => c != null);
    }

    public class NodeView : Node
    {
        public Node node;
    }

    public class GroupNode : Node
    {
        public Node[] nodes;

        public override NodeView CreateView(Node parent)
        {
            NodeView view = Fill(new GroupNodeView(), parent);
            foreach (Node n in nodes ?? new Node[0]) n?.CreateView(view);
            return view;
        }
    }

    public class GroupNodeView : NodeView { }

    public class GenericNode : Node
    {
        public Action<GenericNodeView> onClick;
        public override NodeView CreateView(Node parent) => Fill(new GenericNodeView(), parent);
    }

    public class ButtonNode : GenericNode { }

    public class GenericNodeView : NodeView
    {
        /// <summary>Stand-in only: the user taps the node.</summary>
        public void Click() => Engine.Guard(() => (node as GenericNode)?.onClick?.Invoke(this));
    }

    public class InputNode : Node
    {
        public string value;
        public Action<InputNodeView> onValueChanged;
        public Action<InputNodeView> onEndEdited;
        public override NodeView CreateView(Node parent) { var v = Fill(new InputNodeView(), parent); v.value = value; return v; }
    }

    public class InputNodeView : NodeView
    {
        public string value;

        /// <summary>Stand-in only: the user types the text (fires onValueChanged).</summary>
        public void SetValue(string text)
        {
            value = text;
            Engine.Guard(() => (node as InputNode)?.onValueChanged?.Invoke(this));
        }

        /// <summary>Stand-in only: the user ends editing (fires onEndEdited).</summary>
        public void EndEdit() => Engine.Guard(() => (node as InputNode)?.onEndEdited?.Invoke(this));

        /// <summary>Stand-in only: types the text and ends editing.</summary>
        public void Enter(string text) { SetValue(text); EndEdit(); }
    }

    public class CheckboxNode : Node
    {
        public bool isSelected;
        public Action<CheckboxNodeView, bool> onValueChanged;
        public override NodeView CreateView(Node parent) { var v = Fill(new CheckboxNodeView(), parent); v.isSelected = isSelected; return v; }
    }

    public class CheckboxNodeView : NodeView
    {
        public bool isSelected;

        public void SetSelected(bool selected) => isSelected = selected;

        /// <summary>Stand-in only: the user taps the checkbox (toggles it and fires onValueChanged).</summary>
        public void Click()
        {
            isSelected = !isSelected;
            Engine.Guard(() => (node as CheckboxNode)?.onValueChanged?.Invoke(this, isSelected));
        }
    }

    public class DropDownNode : Node
    {
        public string[] values;
        public string @default;
        public Action<DropdownNodeView, int> onValueChanged;

        public override NodeView CreateView(Node parent)
        {
            var v = Fill(new DropdownNodeView(), parent);
            v.values = values ?? new string[0];
            v.index = Math.Max(0, Array.IndexOf(v.values, @default));
            return v;
        }
    }

    public class DropdownNodeView : NodeView
    {
        public string[] values;
        public int index;

        /// <summary>Stand-in only: the user picks an entry (fires onValueChanged with its index).</summary>
        public void Select(int index)
        {
            this.index = index;
            Engine.Guard(() => (node as DropDownNode)?.onValueChanged?.Invoke(this, index));
        }
    }
}
