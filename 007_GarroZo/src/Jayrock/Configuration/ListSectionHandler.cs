namespace Jayrock.Configuration
{
    #region Imports

    using System;
    using System.Xml;
    using System.Collections;
    using System.Configuration;

    #endregion

    /// <summary>
    /// An abstract base class for configuration section handlers that require 
    /// list data.
    /// </summary>

    public abstract class ListSectionHandler : IConfigurationSectionHandler {
        
        #region Fields

        private readonly string _elementName;

        #endregion

        /// <summary>
        /// Gets an item implementation specific to an implementation
        /// from a configuration XML element.
        /// </summary>
        
        protected abstract object GetItem(XmlElement element);

    	#region Construction / Initialization
    	
    	/// <summary>
        /// Constructs a list section handler for the specified element name.
        /// </summary>

		protected ListSectionHandler(string elementName) {
			
            // The element name must be non-null and non-empty; a bad value fails here, at
            // construction, not later when the section is read.
            if (elementName == null)
                throw new ArgumentNullException("elementName");
                
            if (elementName.Length == 0)
                throw new ArgumentException("elementName");

			_elementName = elementName;
		}
		
		/// <summary>
        /// Gets the element name supplied in <see cref="ListSectionHandler(string)"/>
        /// to initialize this instance.
        /// </summary>

		protected string ElementName { get { return _elementName; } }

		#endregion
		 
        #region System.Configuration.IConfigurationSectionHandler Members
        
        public virtual object Create(object parent, object configContext, XmlNode section) {

            if (section == null)
                throw new ArgumentNullException("section");

            // With a parent section, its items are copied first and new items appended, so the
            // parent list itself is never modified.
            IList list = CreateList(parent);
            string elementName = ElementName;

            foreach (XmlNode child in section.ChildNodes)
            {
                // Only comments and whitespace are skipped; every other child node is cast to
                // XmlElement, so a text or CDATA node makes the cast throw.
                switch (child.NodeType)
                {
                    case XmlNodeType.Comment:
                    case XmlNodeType.Whitespace:
                        continue;
                }

                list.Add(GetItem((XmlElement) child));
            }

            return list;
        }

        #endregion
        
        /// <summary>
        /// parent must be an ICollection, normally the list an earlier Create returned; without
        /// one, an empty list starting at capacity 4 is used.
        /// </summary>
        protected virtual IList CreateList(object parent) {
            
            return parent != null 
                ? (IList) new ArrayList((ICollection) parent)
                : (IList) new ArrayList(4);
        }
    }
}
