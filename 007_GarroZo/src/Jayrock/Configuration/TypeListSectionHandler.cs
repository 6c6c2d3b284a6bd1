namespace Jayrock.Configuration
{   
    #region Imports

    using System;
    using System.Xml;

    #endregion

    /// <summary>
    /// Handlers configuration for section which expect a list of types.
    /// In such a section, items are expected to be XML elements that
    /// have a <c>type</c> attribute, the value being the <see cref="Type.FullName"/>
    /// of the <see cref="Type"/> to resolve.
    /// </summary>

    public class TypeListSectionHandler : ListSectionHandler {
        
        #region Fields

        private readonly Type _expectedType;

        #endregion

		#region Construction / Initialization

		public TypeListSectionHandler(string elementName) :
		    this(elementName, null) {}
		    
		/// <summary>
		/// expectedType may be null; it is only stored here and exposed through ExpectedType for
		/// subclasses.
		/// </summary>
		public TypeListSectionHandler(string elementName, Type expectedType) : 
		    base(elementName) {

		   _expectedType = expectedType;
        }

		/// <summary>
        /// Gets the expected type or <c>null</c> if no expected type was
        /// specified at construction time.
        /// </summary>

		protected Type ExpectedType { get { return _expectedType; } }

		#endregion


        #region Base Definition Overrides / Implementations

		protected override object GetItem(XmlElement element) {

		    if (element == null)
		        throw new ArgumentNullException("element");
		    
		    // GetAttribute returns an empty string, not null, when the type attribute is missing,
		    // so GetType receives "" in that case.
		    string typeName = element.GetAttribute("type");
		    
		    Type type = GetType(typeName);
		    
		    ValidateType(type, element);
		    
		    return type;
		}
		
		/// <summary>
		/// This base check covers null arguments only; subclasses override it to reject a resolved
		/// type.
		/// </summary>
		protected virtual void ValidateType(Type type, XmlElement element) {

		    if (type == null)
		        throw new ArgumentNullException("type");
		        
		    if (element == null)
		        throw new ArgumentNullException("element");
		}

		protected virtual Type GetType(string typeName) {

		    if (typeName == null)
		        throw new ArgumentNullException("typeName");
		        
		    return Compat.GetType(typeName);
		}

    	#endregion
    }
}
