/*
 * Small immediate-mode GUI building blocks: each Control draws itself through GUILayout when Draw
 * is called. Their text comes from delegates evaluated on every draw, so shown values stay current
 * without any refresh. Panel and TabControl compose other controls by calling their Draw in turn.
 * Interactive controls run their callbacks inside Draw when GUILayout reports a click or change,
 * so Draw must run within an OnGUI pass, as Window does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GUIControls
{
    public abstract class Control
    {
        public abstract void Draw();
    }

    public class Label : Control
    {
        private Func<string> _text;

        /// <summary>
        /// A fixed string is wrapped in a lambda so both constructors share the per-draw delegate
        /// path.
        /// </summary>
        public Label(string text) : this(() => text) { }

        public Label(Func<string> text)
        {
            _text = text;
        }

        public override void Draw()
        {
            GUILayout.Label(_text());
        }
    }

    /// <summary>
    /// A caption and its value, e.g. "食事回数: 12".
    /// </summary>
    public class LabelField : Control
    {
        private string _label;
        private Func<string> _value;

        public LabelField(string label, Func<string> value)
        {
            _label = label;
            _value = value;
        }

        public override void Draw()
        {
            GUILayout.Label(_label + ": " + _value());
        }
    }

    public class Button : Control
    {
        private Func<string> _caption;
        private Action _action;

        public Button(Func<string> caption, Action action)
        {
            _caption = caption;
            _action = action;
        }

        public override void Draw()
        {
            // GUILayout.Button is true only on the OnGUI pass in which the click happened, so the
            // action runs once per click, inside the drawing loop.
            if (GUILayout.Button(_caption()))
            {
                _action();
            }
        }
    }

    public class Space : Control
    {
        public override void Draw()
        {
            // A fixed 10-pixel gap in the layout.
            GUILayout.Space(10f);
        }
    }

    /// <summary>
    /// Shows the getter's value and hands a changed value to the setter.
    /// </summary>
    public class Toggle : Control
    {
        private string _label;
        private Func<bool> _getter;
        private Action<bool> _setter;

        public Toggle(string label, Func<bool> getter, Action<bool> setter)
        {
            _label = label;
            _getter = getter;
            _setter = setter;
        }

        public override void Draw()
        {
            var value = _getter();
            // When clicked, the toggle returns the flipped state. Comparing it with the getter's
            // value sends only real changes to the setter, so a frame without a click calls
            // nothing.
            if (GUILayout.Toggle(value, _label) != value)
            {
                _setter(!value);
            }
        }
    }

    public class ListBoxOption
    {
        public string label;
        /// <summary>
        /// The value is untyped; the ListBox action receives the whole option and must cast it.
        /// </summary>
        public object value;

        public ListBoxOption(string label, object value)
        {
            this.label = label;
            this.value = value;
        }
    }

    /// <summary>
    /// A button for each option; clicking one calls the action with that option.
    /// </summary>
    public class ListBox : Control
    {
        private ListBoxOption[] _options;
        private Action<ListBoxOption> _action;

        public ListBox(ListBoxOption[] options, Action<ListBoxOption> action)
        {
            _options = options;
            _action = action;
        }

        public override void Draw()
        {
            foreach (var option in _options)
            {
                if (GUILayout.Button(option.label))
                {
                    _action(option);
                }
            }
        }
    }

    public class Panel : Control
    {
        /// <summary>
        /// Public so callers add children directly; they are drawn in list order.
        /// </summary>
        public List<Control> controls = new List<Control>();

        public override void Draw()
        {
            foreach (var control in controls)
            {
                control.Draw();
            }
        }
    }

    public class TabPage
    {
        public string title;
        public Control content;

        public TabPage(string title, Control content)
        {
            this.title = title;
            this.content = content;
        }
    }

    /// <summary>
    /// A button for each page title; the chosen page, the first at start, is drawn below them.
    /// </summary>
    public class TabControl : Control
    {
        private TabPage[] _pages;
        private int _selected;

        public TabControl(TabPage[] pages)
        {
            _pages = pages;
        }

        public override void Draw()
        {
            for (int i = 0; i < _pages.Length; i++)
            {
                if (GUILayout.Button(_pages[i].title))
                {
                    _selected = i;
                }
            }
            // This is drawn after the title loop, so a click switches the page in the same pass.
            // With an empty pages array, this index throws IndexOutOfRangeException.
            _pages[_selected].content.Draw();
        }
    }
}
