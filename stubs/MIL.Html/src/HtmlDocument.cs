/*
 * Stands in for the MIL.Html parser (not served by any registry). Only what 005 Helper calls:
 * HtmlDocument.Create(html), .HTML, .Nodes, HtmlNodeCollection (Add, Count, enumeration) and
 * HtmlElement { Name, Nodes, Attributes["src"].Value }. The parsing is handed on to HtmlAgilityPack.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Agility = HtmlAgilityPack;

namespace MIL.Html
{
    public class HtmlDocument
    {
        private readonly Agility.HtmlDocument _document;

        private HtmlDocument(Agility.HtmlDocument document)
        {
            _document = document;
            Nodes = HtmlNodeCollection.Wrap(document.DocumentNode.ChildNodes);
        }

        public static HtmlDocument Create(string html)
        {
            var document = new Agility.HtmlDocument();
            document.LoadHtml(html ?? string.Empty);
            return new HtmlDocument(document);
        }

        public HtmlNodeCollection Nodes { get; private set; }

        public string HTML
        {
            get { return _document.DocumentNode.OuterHtml; }
        }
    }

    public class HtmlNode
    {
        internal HtmlNode(Agility.HtmlNode node)
        {
            Node = node;
        }

        internal Agility.HtmlNode Node { get; private set; }

        internal static HtmlNode Wrap(Agility.HtmlNode node)
        {
            return node.NodeType == Agility.HtmlNodeType.Element ? new HtmlElement(node) : new HtmlNode(node);
        }
    }

    public class HtmlElement : HtmlNode
    {
        internal HtmlElement(Agility.HtmlNode node) : base(node)
        {
            Nodes = HtmlNodeCollection.Wrap(node.ChildNodes);
            Attributes = new HtmlAttributeCollection(node);
        }

        public string Name
        {
            get { return Node.Name; }
        }

        public HtmlNodeCollection Nodes { get; private set; }

        public HtmlAttributeCollection Attributes { get; private set; }
    }

    public class HtmlNodeCollection : IEnumerable<HtmlNode>
    {
        private readonly List<HtmlNode> _nodes = new List<HtmlNode>();

        internal static HtmlNodeCollection Wrap(IEnumerable<Agility.HtmlNode> nodes)
        {
            var collection = new HtmlNodeCollection();
            collection._nodes.AddRange(nodes.Select(HtmlNode.Wrap));
            return collection;
        }

        public int Count
        {
            get { return _nodes.Count; }
        }

        /// <summary>
        /// Add only extends this wrapper's list and leaves the HtmlAgilityPack tree unchanged, so
        /// the document's HTML does not show the added node. In MIL.Html, HTML is built from Nodes,
        /// so the added node would appear.
        /// </summary>
        public void Add(HtmlNode node)
        {
            _nodes.Add(node);
        }

        public IEnumerator<HtmlNode> GetEnumerator()
        {
            return _nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class HtmlAttributeCollection
    {
        private readonly Agility.HtmlNode _node;

        internal HtmlAttributeCollection(Agility.HtmlNode node)
        {
            _node = node;
        }

        /// <summary>A missing attribute gives null.</summary>
        public HtmlAttribute this[string name]
        {
            get
            {
                var attribute = _node.Attributes[name];
                return attribute == null ? null : new HtmlAttribute(attribute);
            }
        }
    }

    public class HtmlAttribute
    {
        private readonly Agility.HtmlAttribute _attribute;

        internal HtmlAttribute(Agility.HtmlAttribute attribute)
        {
            _attribute = attribute;
        }

        public string Value
        {
            get { return _attribute.Value; }
            set { _attribute.Value = value; }
        }
    }
}
