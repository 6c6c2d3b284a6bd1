/*
 * Builds WinForms tree nodes from DataView rows or typed object lists, then flattens, indexes and
 * queries them. A row finds its parent either through a parent column or, in the code-prefix
 * overloads, through the longest shorter code that is present. Each node keeps its source row or
 * object in Tag, and the later helpers read values back from that Tag by column or property name:
 * check propagation, filters, paths, icons and saved view state. Traversal goes through AddNodes
 * in depth-first pre-order with the start node first, which is why many loops begin at index 1.
 * The icon builders store image indexes in each node's Name as "a_b", and the handlers attached by
 * BindingTreeIocnsEvents decode them when a node expands or collapses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Collections;
using System.ComponentModel.Design;
using System.Xml.Serialization;

using Microsoft.Common;

namespace Microsoft.WinControls.Common
{
	public class TreeTool
	{
		/// <summary>
		/// Shared by every tree and every call. CheckNode sets it while it changes other nodes'
		/// Checked values. If a caller's check handler calls CheckNode again, the nested call only
		/// writes the data column and returns.
		/// </summary>
		private static bool m_isProcessing;

		/// <summary>
		/// Works in two passes. The first pass makes one node per row and keys it by the raw
		/// primary value. The second pass hangs each node under the root or under its parent. A row
		/// whose parent value is present but matches no row's key is not added anywhere. The root's
		/// Tag is a detached row that holds only _topNodeTag in the primary column.
		/// </summary>
		public static TreeNode CreateTreeNode(DataView _dataView, string _primaryColName, string _parentColName, string _textColName, string _rootNodeText, object _topNodeTag, string _nodeName = "")
		{
			TreeNode rootNode = new TreeNode();
			rootNode.Name = _nodeName;
			rootNode.Text = _rootNodeText;
			// NewRow gives a row with the table's columns that is never added to the table, so the
			// root can be read like any other node.
			DataRow rootRow = _dataView.Table.NewRow();
			rootRow[_primaryColName] = _topNodeTag;
			rootNode.Tag = rootRow;
			if (_dataView.Count < 1)
			{
				return rootNode;
			}
			// Keys are boxed column values, so Hashtable equality depends on the column type: an
			// int 5 and a string "5" are different keys. A duplicate primary value makes
			// Hashtable.Add throw ArgumentException.
			Hashtable nodes = new Hashtable();
			for (int i = 0; i < _dataView.Count; i++)
			{
				TreeNode node = new TreeNode();
				node.Name = _nodeName;
				node.Tag = _dataView[i].Row;
				node.Text = _dataView[i][_textColName].ToString().Trim();
				nodes.Add(_dataView[i][_primaryColName], node);
				// Lets pending window messages be processed between rows while a large view is
				// being loaded.
				Application.DoEvents();
			}
			for (int i = 0; i < _dataView.Count; i++)
			{
				// With no parent column, parentValue is "" and every row lands directly under the
				// root as a flat list.
				object parentValue = string.IsNullOrEmpty(_parentColName) ? "" : _dataView[i][_parentColName];
				// Both values are trimmed and lower-cased before comparing. For example, a parent
				// of " ABC " matches a _topNodeTag of "abc", and a parent of 0 matches a tag of 0
				// through "0" == "0".
				if (parentValue == DBNull.Value || parentValue.ToString() == "" || parentValue.ToString().Trim().ToLower() == _topNodeTag.ToString().Trim().ToLower())
				{
					rootNode.Nodes.Add((TreeNode)nodes[_dataView[i][_primaryColName]]);
				}
				else if (nodes[_dataView[i][_parentColName]] != null)
				{
					((TreeNode)nodes[_dataView[i][_parentColName]]).Nodes.Add((TreeNode)nodes[_dataView[i][_primaryColName]]);
				}
			}
			return rootNode;
		}

		/// <summary>
		/// Builds the hierarchy from codes alone. A node's parent is the node whose code is the
		/// longest shorter prefix of its own trimmed code. For example, with codes "01", "0102" and
		/// "010203", the code "010203" tests "01020" (absent) and then "0102" (found), so it
		/// becomes a child of "0102". A code with no present prefix goes under the root. In this
		/// overload the root has no Tag.
		/// </summary>
		public static TreeNode CreateTreeNode(DataView _dataView, string _codeColName, string _textColName, string _rootNodeText, string _nodeName = "")
		{
			TreeNode rootNode = new TreeNode();
			rootNode.Name = _nodeName;
			rootNode.Text = _rootNodeText;
			if (_dataView.Count < 1)
			{
				return rootNode;
			}
			Hashtable nodes = new Hashtable();
			for (int i = 0; i < _dataView.Count; i++)
			{
				TreeNode node = new TreeNode();
				node.Name = _nodeName;
				node.Tag = _dataView[i].Row;
				node.Text = _dataView[i][_textColName].ToString().Trim();
				// Codes are trimmed before use as keys, so "01" and " 01 " collide and
				// Hashtable.Add throws.
				nodes.Add(_dataView[i][_codeColName].ToString().Trim(), node);
				Application.DoEvents();
			}
			for (int i = 0; i < _dataView.Count; i++)
			{
				string code = _dataView[i][_codeColName].ToString().Trim();
				int parentLength = -1;
				// The loop stops at length 1 and never tests the empty prefix, so a one-character
				// code always goes under the root. Testing from the longest prefix first makes the
				// nearest present ancestor win.
				for (int length = code.Length - 1; length > 0; length--)
				{
					if (nodes.ContainsKey(code.Substring(0, length)))
					{
						parentLength = length;
						break;
					}
				}
				if (parentLength == -1)
				{
					rootNode.Nodes.Add((TreeNode)nodes[code]);
				}
				else
				{
					((TreeNode)nodes[code.Substring(0, parentLength)]).Nodes.Add((TreeNode)nodes[code]);
				}
			}
			return rootNode;
		}

		/// <summary>
		/// Does the same as the DataView parent-column overload, but reads values through Entity.
		/// Keys are the ToString of the primary property, so an int id 5 and a parent value "5" do
		/// match here. The root's Tag is a new T whose primary and text properties are set to
		/// _topNodeTag and _rootNodeText.
		/// </summary>
		public static TreeNode CreateTreeNode<T>(IList<T> _list, string _primaryColName, string _parentColName, string _textColName, string _rootNodeText, object _topNodeTag, string _nodeName = "")  where T : class, new()
		{
			T rootData = Activator.CreateInstance<T>();
			Entity.SetProperty(rootData, _primaryColName, _topNodeTag);
			Entity.SetProperty(rootData, _textColName, _rootNodeText);
			TreeNode rootNode = new TreeNode();
			rootNode.Name = _nodeName;
			rootNode.Text = _rootNodeText;
			rootNode.Tag = rootData;
			if (_list.Count < 1)
			{
				return rootNode;
			}
			Hashtable nodes = new Hashtable();
			foreach (T item in _list)
			{
				TreeNode node = new TreeNode();
				node.Name = _nodeName;
				node.Tag = item;
				// A null text becomes an empty label. Unlike the DataView overloads, the text is
				// not trimmed.
				object text = Entity.GetProperty(item, _textColName);
				if (text == null)
				{
					node.Text = "";
				}
				else
				{
					node.Text = text.ToString();
				}
				// Duplicate key strings make Hashtable.Add throw ArgumentException.
				string key = Entity.GetProperty(item, _primaryColName).ToString();
				nodes.Add(key, node);
				Application.DoEvents();
			}
			foreach (T item in _list)
			{
				object parentValue = string.IsNullOrEmpty(_parentColName) ? (object)"" : (object)Entity.GetProperty(item, _parentColName);
				// With an empty _primaryColName every key is "", so all items resolve to the same
				// lookup entry.
				string key = string.IsNullOrEmpty(_primaryColName) ? "" : Entity.GetProperty(item, _primaryColName).ToString();
				if (parentValue == null || parentValue.ToString() == "" || parentValue.ToString().Trim().ToLower() == _topNodeTag.ToString().Trim().ToLower())
				{
					rootNode.Nodes.Add((TreeNode)nodes[key ?? ""]);
				}
				else
				{
					// string.Concat gives the same string as ToString for the non-null parent
					// value. The node is attached only if both the parent key and the item's own
					// key are in the table; otherwise the item is left out.
					string parentKey = string.Concat(parentValue);
					if (nodes.ContainsKey(parentKey) && nodes[parentKey] != null && nodes.ContainsKey(key))
					{
						TreeNode parentNode = (TreeNode)nodes[parentKey];
						TreeNode childNode = (TreeNode)nodes[key];
						// An item whose parent value equals its own key would resolve to itself.
						// This check leaves such an item out of the tree.
						if (parentNode != childNode)
						{
							parentNode.Nodes.Add(childNode);
						}
					}
				}
			}
			return rootNode;
		}

		/// <summary>
		/// Applies the code-prefix rule of the DataView overload, reading the text and code
		/// properties through Entity and trimming both. The root carries no Tag.
		/// </summary>
		public static TreeNode CreateTreeNode<T>(IList<T> _list, string _codeColName, string _textColName, string _rootNodeText, string _nodeName = "")  where T : class, new()
		{
			TreeNode rootNode = new TreeNode();
			rootNode.Name = _nodeName;
			rootNode.Text = _rootNodeText;
			if (_list.Count < 1)
			{
				return rootNode;
			}
			Hashtable nodes = new Hashtable();
			foreach (T item in _list)
			{
				TreeNode node = new TreeNode();
				node.Name = _nodeName;
				node.Tag = item;
				node.Text = Entity.GetProperty(item, _textColName).ToString().Trim();
				string code = Entity.GetProperty(item, _codeColName).ToString().Trim();
				nodes.Add(code, node);
				Application.DoEvents();
			}
			foreach (T item in _list)
			{
				string code = Entity.GetProperty(item, _codeColName).ToString().Trim();
				int parentLength = -1;
				for (int length = code.Length - 1; length > 0; length--)
				{
					if (nodes.ContainsKey(code.Substring(0, length)))
					{
						parentLength = length;
						break;
					}
				}
				if (parentLength == -1)
				{
					rootNode.Nodes.Add((TreeNode)nodes[code]);
				}
				else
				{
					((TreeNode)nodes[code.Substring(0, parentLength)]).Nodes.Add((TreeNode)nodes[code]);
				}
			}
			return rootNode;
		}

		/// <summary>
		/// Builds the tree, flattens it without the synthetic root, and keys each node by its
		/// integer id. T only reaches BrowseRoot, and with a null column name that call returns a
		/// plain List&lt;TreeNode&gt;.
		/// </summary>
		public static Dictionary<int, TreeNode> CreateTreeDictionary<T>(DataView _dataView, string _primaryColName, string _parentColName, string _textColName, string _rootNodeText, object _topNodeTag)  where T : class, new()
		{
			TreeNode rootNode = CreateTreeNode(_dataView, _primaryColName, _parentColName, _textColName, _rootNodeText, _topNodeTag, "");
			List<TreeNode> nodeList = BrowseRoot<T>(rootNode, null) as List<TreeNode>;
			return ConvertToDictionary(nodeList, _primaryColName);
		}

		/// <summary>
		/// The DataRow path int.Parses the code column, so "0102" becomes key 102. Codes that
		/// differ only in leading zeros therefore give the same key, and Dictionary.Add throws.
		/// </summary>
		public static Dictionary<int, TreeNode> CreateTreeDictionary<T>(DataView _dataView, string _codeColName, string _textColName, string _rootNodeText) where T : class, new()
		{
			TreeNode rootNode = CreateTreeNode(_dataView, _codeColName, _textColName, _rootNodeText, "");
			List<TreeNode> nodeList = BrowseRoot<T>(rootNode, null) as List<TreeNode>;
			return ConvertToDictionary(nodeList, _codeColName);
		}

		public static Dictionary<int, TreeNode> CreateTreeDictionary<T>(IList<T> _list, string _primaryColName, string _parentColName, string _textColName, string _rootNodeText, object _topNodeTag)  where T : class, new()
		{
			TreeNode rootNode = CreateTreeNode<T>(_list, _primaryColName, _parentColName, _textColName, _rootNodeText, _topNodeTag, "");
			List<TreeNode> nodeList = BrowseRoot<T>(rootNode, null) as List<TreeNode>;
			return ConvertToDictionary(nodeList, _primaryColName);
		}

		/// <summary>
		/// Keys come from the property named by _primaryColName, not from the code property used to
		/// build the hierarchy.
		/// </summary>
		public static Dictionary<int, TreeNode> CreateTreeDictionary<T>(IList<T> _list, string _codeColName, string _textColName, string _rootNodeText, string _primaryColName = null)  where T : class, new()
		{
			TreeNode rootNode = CreateTreeNode<T>(_list, _codeColName, _textColName, _rootNodeText, "");
			List<TreeNode> nodeList = BrowseRoot<T>(rootNode, null) as List<TreeNode>;
			return ConvertToDictionary(nodeList, _primaryColName);
		}

		/// <summary>
		/// An empty list yields an empty dictionary, and nodes with a null Tag are skipped. The
		/// kind of Tag is decided once from the first node and assumed for all the others. A
		/// repeated id makes Dictionary.Add throw.
		/// </summary>
		private static Dictionary<int, TreeNode> ConvertToDictionary(List<TreeNode> _list, string _idName)
		{
			Dictionary<int, TreeNode> result = new Dictionary<int, TreeNode>();
			bool isDataRow = false;
			if (_list.Count > 0)
			{
				// Only a Tag whose runtime type name is exactly "DataRow" takes the column path.
				// Any other type, including classes derived from DataRow, is read through
				// Entity.GetValue.
				isDataRow = _list[0].Tag.GetType().Name == "DataRow";
			}
			foreach (TreeNode node in _list)
			{
				if (node.Tag != null)
				{
					int id = 0;
					if (isDataRow)
					{
						id = int.Parse((node.Tag as DataRow)[_idName].ToString());
					}
					else
					{
						id = Entity.GetValue<int>(node.Tag, _idName);
					}
					result.Add(id, node);
				}
			}
			return result;
		}

		/// <summary>
		/// Returns every node of the built tree in pre-order, excluding the synthetic root.
		/// </summary>
		public static List<TreeNode> CreateTreeNodeList<T>(DataView _dataView, string _primaryColName, string _parentColName, string _textColName, string _rootNodeText, object _topNodeTag)  where T : class, new()
		{
			TreeNode rootNode = CreateTreeNode(_dataView, _primaryColName, _parentColName, _textColName, _rootNodeText, _topNodeTag, "");
			return BrowseRoot<T>(rootNode, null) as List<TreeNode>;
		}

		public static List<TreeNode> CreateTreeNodeList<T>(DataView _dataView, string _codeColName, string _textColName, string _rootNodeText)  where T : class, new()
		{
			TreeNode rootNode = CreateTreeNode(_dataView, _codeColName, _textColName, _rootNodeText, "");
			return BrowseRoot<T>(rootNode, null) as List<TreeNode>;
		}

		public static List<TreeNode> CreateTreeNodeList<T>(IList<T> _list, string _primaryColName, string _parentColName, string _textColName, string _rootNodeText, object _topNodeTag)  where T : class, new()
		{
			TreeNode rootNode = CreateTreeNode<T>(_list, _primaryColName, _parentColName, _textColName, _rootNodeText, _topNodeTag, "");
			return BrowseRoot<T>(rootNode, null) as List<TreeNode>;
		}

		public static List<TreeNode> CreateTreeNodeList<T>(IList<T> _list, string _codeColName, string _textColName, string _rootNodeText, string _primaryColName = null)  where T : class, new()
		{
			TreeNode rootNode = CreateTreeNode<T>(_list, _codeColName, _textColName, _rootNodeText, "");
			return BrowseRoot<T>(rootNode, null) as List<TreeNode>;
		}

		/// <summary>
		/// Flattens the tree from the root in pre-order and drops index 0, which is the root. For
		/// example, root→A→A1 plus root→B becomes [root, A, A1, B] and then [A, A1, B]. The return
		/// type is object because a non-empty column name returns the Entity dictionary instead.
		/// All shown callers pass null and cast with "as List&lt;TreeNode&gt;".
		/// </summary>
		private static object BrowseRoot<T>(TreeNode _root, string _primaryColName = null)  where T : class, new()
		{
			List<TreeNode> result = new List<TreeNode>();
			List<TreeNode> allNodes = BrowserNodesToList(_root);
			for (int i = 1; i < allNodes.Count; i++)
			{
				result.Add(allNodes[i]);
			}
			if (!string.IsNullOrEmpty(_primaryColName))
			{
				return Entity.ConvertListToDictionary<T>((IList)result, _primaryColName);
			}
			return result;
		}

		/// <summary>
		/// Same as the full overload, but with no root images.
		/// </summary>
		public static ImageList CreateTreeNodeImageListByTable(TreeNode _rootNode, string _imageCollapsedColName, string _imageExpandedColName, int _imageWidth, int _imageHeight)
		{
			return CreateTreeNodeImageListByTable(_rootNode, _imageCollapsedColName, _imageExpandedColName, _imageWidth, _imageHeight, null, null);
		}

		/// <summary>
		/// The root must already belong to a TreeView, because its TreeView receives the icon
		/// handlers. Each node's Tag DataRow holds file paths in the two named columns. Only files
		/// that exist are loaded, and they are appended in traversal order. Each node's Name is
		/// overwritten with the indexes it got: "2" for collapsed only, "2_3" for both images, and
		/// "null_3" for expanded only.
		/// </summary>
		public static ImageList CreateTreeNodeImageListByTable(TreeNode _rootNode, string _imageCollapsedColName, string _imageExpandedColName, int _imageWidth, int _imageHeight, string _rootCollapsedImage, string _rootExpandedImage)
		{
			BindingTreeIocnsEvents(_rootNode.TreeView);
			ImageList imageList = new ImageList();
			imageList.ImageSize = new Size(_imageWidth, _imageHeight);
			int imageIndex = 0;
			// The root's two images take indexes 0 and 1, and its Name "0_1" lets the handlers
			// switch between them. Node images then start at 2.
			if (_rootCollapsedImage != null)
			{
				imageList.Images.Add(Image.FromFile(_rootCollapsedImage));
				imageList.Images.Add(Image.FromFile(_rootExpandedImage));
				_rootNode.ImageIndex = 0;
				_rootNode.SelectedImageIndex = 0;
				_rootNode.Name = "0_1";
				imageIndex = 2;
			}
			else
			{
				// -1 means the root has no index of its own in this list.
				_rootNode.ImageIndex = -1;
				_rootNode.SelectedImageIndex = -1;
			}
			ArrayList nodes = BrowserNodes(_rootNode);
			// Starts at 1 because the root's detached Tag row has empty image columns. Example:
			// with imageIndex at 2 and both files present, a node gets ImageIndex 2 and Name "2",
			// then Name becomes "2_3", and imageIndex ends at 4.
			for (int i = 1; i < nodes.Count; i++)
			{
				TreeNode node = (TreeNode)nodes[i];
				string imagePath = ((DataRow)node.Tag)[_imageCollapsedColName].ToString();
				if (File.Exists(imagePath))
				{
					imageList.Images.Add(Image.FromFile(imagePath));
					node.ImageIndex = imageIndex;
					node.SelectedImageIndex = imageIndex;
					node.Name = imageIndex.ToString();
					imageIndex++;
				}
				imagePath = ((DataRow)node.Tag)[_imageExpandedColName].ToString();
				if (File.Exists(imagePath))
				{
					imageList.Images.Add(Image.FromFile(imagePath));
					node.Name = string.IsNullOrEmpty(node.Name) ? "null_" + imageIndex.ToString() : node.Name + "_" + imageIndex.ToString();
					imageIndex++;
				}
			}
			return imageList;
		}

		/// <summary>
		/// The TreeView overload has no root images, so numbering starts at 0. The loop starts at
		/// 1, so the first node in pre-order (the first top-level node) gets no images.
		/// </summary>
		public static ImageList CreateTreeNodeImageListByTable(TreeView _tree, string _imageCollapsedColName, string _imageExpandedColName, int _imageWidth, int _imageHeight)
		{
			BindingTreeIocnsEvents(_tree);
			ImageList imageList = new ImageList();
			imageList.ImageSize = new Size(_imageWidth, _imageHeight);
			int imageIndex = 0;
			ArrayList nodes = BrowserNodes(_tree);
			for (int i = 1; i < nodes.Count; i++)
			{
				TreeNode node = (TreeNode)nodes[i];
				string imagePath = ((DataRow)node.Tag)[_imageCollapsedColName].ToString();
				if (File.Exists(imagePath))
				{
					imageList.Images.Add(Image.FromFile(imagePath));
					node.ImageIndex = imageIndex;
					node.SelectedImageIndex = imageIndex;
					node.Name = imageIndex.ToString();
					imageIndex++;
				}
				imagePath = ((DataRow)node.Tag)[_imageExpandedColName].ToString();
				if (File.Exists(imagePath))
				{
					imageList.Images.Add(Image.FromFile(imagePath));
					node.Name = string.IsNullOrEmpty(node.Name) ? "null_" + imageIndex.ToString() : node.Name + "_" + imageIndex.ToString();
					imageIndex++;
				}
			}
			return imageList;
		}

		/// <summary>
		/// Same as the full list overload, but with no root images.
		/// </summary>
		public static ImageList CreateTreeNodeImageListByList(TreeNode _rootNode, string _imageCollapsedColName, string _imageExpandedColName, int _imageWidth, int _imageHeight)
		{
			return CreateTreeNodeImageListByList(_rootNode, _imageCollapsedColName, _imageExpandedColName, _imageWidth, _imageHeight, null, null);
		}

		/// <summary>
		/// Same as the DataRow overload, except that paths are read from Tag properties through
		/// Entity. string.Concat turns a null path into "", and File.Exists returns false for "".
		/// </summary>
		public static ImageList CreateTreeNodeImageListByList(TreeNode _rootNode, string _imageCollapsedColName, string _imageExpandedColName, int _imageWidth, int _imageHeight, string _rootCollapsedImage, string _rootExpandedImage)
		{
			BindingTreeIocnsEvents(_rootNode.TreeView);
			ImageList imageList = new ImageList();
			imageList.ImageSize = new Size(_imageWidth, _imageHeight);
			int imageIndex = 0;
			if (_rootCollapsedImage != null)
			{
				imageList.Images.Add(Image.FromFile(_rootCollapsedImage));
				imageList.Images.Add(Image.FromFile(_rootExpandedImage));
				_rootNode.ImageIndex = 0;
				_rootNode.SelectedImageIndex = 0;
				_rootNode.Name = "0_1";
				imageIndex = 2;
			}
			else
			{
				_rootNode.ImageIndex = -1;
				_rootNode.SelectedImageIndex = -1;
			}
			ArrayList nodes = BrowserNodes(_rootNode);
			for (int i = 1; i < nodes.Count; i++)
			{
				TreeNode node = (TreeNode)nodes[i];
				string imagePath = string.Concat(Entity.GetProperty(node.Tag, _imageCollapsedColName));
				if (File.Exists(imagePath))
				{
					imageList.Images.Add(Image.FromFile(imagePath));
					node.ImageIndex = imageIndex;
					node.SelectedImageIndex = imageIndex;
					node.Name = imageIndex.ToString();
					imageIndex++;
				}
				imagePath = string.Concat(Entity.GetProperty(node.Tag, _imageExpandedColName));
				if (File.Exists(imagePath))
				{
					imageList.Images.Add(Image.FromFile(imagePath));
					node.Name = string.IsNullOrEmpty(node.Name) ? "null_" + imageIndex.ToString() : node.Name + "_" + imageIndex.ToString();
					imageIndex++;
				}
			}
			return imageList;
		}

		/// <summary>
		/// Unlike the other TreeView overload, this loop starts at 0, so every node, including the
		/// first top-level one, is considered.
		/// </summary>
		public static ImageList CreateTreeNodeImageListByList(TreeView _tree, string _imageCollapsedColName, string _imageExpandedColName, int _imageWidth, int _imageHeight)
		{
			BindingTreeIocnsEvents(_tree);
			ImageList imageList = new ImageList();
			imageList.ImageSize = new Size(_imageWidth, _imageHeight);
			int imageIndex = 0;
			ArrayList nodes = BrowserNodes(_tree);
			for (int i = 0; i < nodes.Count; i++)
			{
				TreeNode node = (TreeNode)nodes[i];
				string imagePath = string.Concat(Entity.GetProperty(node.Tag, _imageCollapsedColName));
				if (File.Exists(imagePath))
				{
					imageList.Images.Add(Image.FromFile(imagePath));
					node.ImageIndex = imageIndex;
					node.SelectedImageIndex = imageIndex;
					node.Name = imageIndex.ToString();
					imageIndex++;
				}
				imagePath = string.Concat(Entity.GetProperty(node.Tag, _imageExpandedColName));
				if (File.Exists(imagePath))
				{
					imageList.Images.Add(Image.FromFile(imagePath));
					node.Name = string.IsNullOrEmpty(node.Name) ? "null_" + imageIndex.ToString() : node.Name + "_" + imageIndex.ToString();
					imageIndex++;
				}
			}
			return imageList;
		}

		/// <summary>
		/// Every image-list builder calls this, so a tree passed through several builders gets one
		/// extra set of handlers per call.
		/// </summary>
		public static void BindingTreeIocnsEvents(TreeView _tree)
		{
			_tree.AfterCollapse += new TreeViewEventHandler(treeView1_AfterCollapse);
			_tree.AfterExpand += new TreeViewEventHandler(treeView1_AfterExpand);
			_tree.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect);
		}

		/// <summary>
		/// Acts only on names with an underscore after the first character. "2_3" restores index 2,
		/// and "null_4" uses 4 because there is no collapsed image. A plain "2" is left alone,
		/// since that node already shows index 2.
		/// </summary>
		private static void treeView1_AfterCollapse(object sender, TreeViewEventArgs e)
		{
			if (!string.IsNullOrEmpty(e.Node.Name) && e.Node.Name.IndexOf("_") > 0)
			{
				string[] parts = e.Node.Name.Split('_');
				if (parts[0] != "null")
				{
					e.Node.ImageIndex = int.Parse(parts[0]);
				}
				else
				{
					e.Node.ImageIndex = int.Parse(parts[1]);
				}
				e.Node.SelectedImageIndex = e.Node.ImageIndex;
			}
		}

		/// <summary>
		/// "2_3" switches to the expanded image 3, and "null_4" also gives 4.
		/// </summary>
		private static void treeView1_AfterExpand(object sender, TreeViewEventArgs e)
		{
			if (!string.IsNullOrEmpty(e.Node.Name) && e.Node.Name.IndexOf("_") > 0)
			{
				string[] parts = e.Node.Name.Split('_');
				if (parts.Length > 1)
				{
					e.Node.ImageIndex = int.Parse(parts[1]);
				}
				else
				{
					e.Node.ImageIndex = int.Parse(parts[0]);
				}
				e.Node.SelectedImageIndex = e.Node.ImageIndex;
			}
		}

		/// <summary>
		/// Keeps the selected icon equal to the current expanded or collapsed icon, so selecting a
		/// node does not show a different image.
		/// </summary>
		private static void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (!string.IsNullOrEmpty(e.Node.Name) && e.Node.Name.IndexOf("_") > 0)
			{
				e.Node.SelectedImageIndex = e.Node.ImageIndex;
			}
		}

		/// <summary>
		/// Each BrowserNodes overload returns nodes in depth-first pre-order: each node comes
		/// before its children, and children keep collection order.
		/// </summary>
		public static ArrayList BrowserNodes(TreeView _treeView)
		{
			ArrayList result = new ArrayList();
			foreach (TreeNode node in _treeView.Nodes)
			{
				AddNodes(node, result);
			}
			return result;
		}

		public static ArrayList BrowserNodes(List<TreeNode> _nodeList)
		{
			ArrayList result = new ArrayList();
			foreach (TreeNode node in _nodeList)
			{
				AddNodes(node, result);
			}
			return result;
		}

		public static ArrayList BrowserNodes(TreeNode _treeNode)
		{
			ArrayList result = new ArrayList();
			AddNodes(_treeNode, result);
			return result;
		}

		/// <summary>
		/// Appends the node and then, recursively, its whole subtree.
		/// </summary>
		private static void AddNodes(TreeNode _treeNode, ArrayList _list)
		{
			_list.Add(_treeNode);
			if (_treeNode.Nodes.Count != 0)
			{
				foreach (TreeNode child in _treeNode.Nodes)
				{
					AddNodes(child, _list);
				}
			}
		}

		public static List<TreeNode> BrowserNodesToList(TreeView _treeView)
		{
			List<TreeNode> result = new List<TreeNode>();
			foreach (TreeNode node in _treeView.Nodes)
			{
				AddNodes(node, result);
			}
			return result;
		}

		public static List<TreeNode> BrowserNodesToList(List<TreeNode> _list)
		{
			List<TreeNode> result = new List<TreeNode>();
			foreach (TreeNode node in _list)
			{
				AddNodes(node, result);
			}
			return result;
		}

		public static List<TreeNode> BrowserNodesToList(TreeNode _treeNode)
		{
			List<TreeNode> result = new List<TreeNode>();
			AddNodes(_treeNode, result);
			return result;
		}

		public static void AddNodes(TreeNode _treeNode, List<TreeNode> _list)
		{
			_list.Add(_treeNode);
			if (_treeNode.Nodes.Count != 0)
			{
				foreach (TreeNode child in _treeNode.Nodes)
				{
					AddNodes(child, _list);
				}
			}
		}

		/// <summary>
		/// When _isOnlyChild is true the starting node is left out but all its descendants are
		/// included. The flag only affects the first level, since recursion passes false.
		/// </summary>
		public static void AddNodes(TreeNode _treeNode, List<TreeNode> _list, bool _isOnlyChild)
		{
			if (!_isOnlyChild)
			{
				_list.Add(_treeNode);
			}
			if (_treeNode.Nodes.Count != 0)
			{
				foreach (TreeNode child in _treeNode.Nodes)
				{
					AddNodes(child, _list, false);
				}
			}
		}

		/// <summary>
		/// Builds a DataView row-filter expression that ORs an equality test for every node in the
		/// subtree, for example "Id=5 OR Id=7". A node with no Tag gives "", meaning no filter. A
		/// leaf with _includeSelf false gives the literal "false". Every Tag in the subtree must be
		/// a DataRow.
		/// </summary>
		public static string GetFilterByNode(TreeNode _treeNode, string _filterColName, bool _includeSelf)
		{
			if (_treeNode.Tag == null)
			{
				return "";
			}
			ArrayList nodes = BrowserNodes(_treeNode);
			if (!_includeSelf && nodes.Count == 1)
			{
				return "false";
			}
			string filter = "";
			int start = _includeSelf ? 0 : 1;
			for (int i = start; i < nodes.Count; i++)
			{
				DataRow row = (DataRow)((TreeNode)nodes[i]).Tag;
				string value = row[_filterColName].ToString();
				string condition;
				// Only System.String columns are quoted, with single quotes doubled, so a value
				// a'b becomes Col='a''b'. Every other column type is written unquoted.
				if (row.Table.Columns[_filterColName].DataType.Name == "String")
				{
					condition = _filterColName + "='" + value.Replace("'", "''") + "'";
				}
				else
				{
					condition = _filterColName + "=" + value;
				}
				if (filter == "")
				{
					filter = condition;
				}
				else
				{
					filter = filter + " OR " + condition;
				}
			}
			return filter;
		}

		/// <summary>
		/// Uses no data column and applies path propagation.
		/// </summary>
		public static void CheckNode(TreeNode _node)
		{
			CheckNode(_node, (string)null, true);
		}

		public static void CheckNode(TreeNode _node, string _selectedColName)
		{
			CheckNode(_node, _selectedColName, true);
		}

		/// <summary>
		/// Uses no data column. Pass false to update only the descendants.
		/// </summary>
		public static void CheckNode(TreeNode _node, bool _isChcekPath = true)
		{
			CheckNode(_node, (string)null, _isChcekPath);
		}

		/// <summary>
		/// When _isChcekPath is true, checking a node also checks all its ancestors. Every
		/// descendant always copies the node's state. With _isChcekPath, unchecking also unchecks
		/// each ancestor left with no checked child. For example, checking C under B under A checks
		/// A, B and all of C's subtree. When a data column is named, each changed row stores the
		/// new state, and every Tag involved must then be a DataRow.
		/// </summary>
		public static void CheckNode(TreeNode _node, string _selectedColName, bool _isChcekPath = true)
		{
			if (_selectedColName != null)
			{
				((DataRow)_node.Tag)[_selectedColName] = _node.Checked;
			}
			// The column write above runs before this test, so a nested call from a check handler
			// still keeps its own row in sync.
			if (m_isProcessing)
			{
				return;
			}
			m_isProcessing = true;
			TreeNode current = _node;
			if (current.Checked && _isChcekPath)
			{
				if (_selectedColName != null)
				{
					((DataRow)current.Tag)[_selectedColName] = true;
				}
				while (current.Parent != null)
				{
					current = current.Parent;
					current.Checked = true;
					if (_selectedColName != null)
					{
						((DataRow)current.Tag)[_selectedColName] = true;
					}
				}
			}
			// Index 1 skips _node itself, which already has its state.
			ArrayList nodes = BrowserNodes(_node);
			for (int i = 1; i < nodes.Count; i++)
			{
				TreeNode child = (TreeNode)nodes[i];
				child.Checked = _node.Checked;
				if (_selectedColName != null)
				{
					((DataRow)child.Tag)[_selectedColName] = _node.Checked;
				}
			}
			if (_isChcekPath)
			{
				ResetParentNodeChecked(_node, _selectedColName);
			}
			m_isProcessing = false;
		}

		/// <summary>
		/// Stops if the node is checked, has no parent, or the parent is already unchecked. Any
		/// checked sibling keeps the parent checked. Otherwise the parent is unchecked, its row is
		/// updated, and the same test repeats one level up.
		/// </summary>
		private static void ResetParentNodeChecked(TreeNode _node, string _selectedColName)
		{
			if (_node.Checked || _node.Parent == null || !_node.Parent.Checked)
			{
				return;
			}
			foreach (TreeNode sibling in _node.Parent.Nodes)
			{
				if (sibling.Checked)
				{
					return;
				}
			}
			_node.Parent.Checked = false;
			if (_selectedColName != null)
			{
				((DataRow)_node.Parent.Tag)[_selectedColName] = _node.Parent.Checked;
			}
			ResetParentNodeChecked(_node.Parent, _selectedColName);
		}

		/// <summary>
		/// Only sets Checked to true and never clears it, so call this on a fresh tree. Every Tag
		/// must be a DataRow whose column Convert.ToBoolean accepts. Setting Checked raises the
		/// TreeView's check events.
		/// </summary>
		public static void InitTree(TreeView _treeView, string _selectedColName)
		{
			ArrayList nodes = BrowserNodes(_treeView);
			for (int i = 0; i < nodes.Count; i++)
			{
				TreeNode node = (TreeNode)nodes[i];
				if (Convert.ToBoolean(((DataRow)node.Tag)[_selectedColName]))
				{
					node.Checked = true;
				}
			}
		}

		/// <summary>
		/// In parent mode, the direct children of _exNode keep their state and everything else is
		/// cleared. With a null _exNode, that means the top-level nodes are kept. In node mode only
		/// _exNode is kept. Any other value clears every node.
		/// </summary>
		public static void ClearChecked(TreeView _tree, TreeClearCheckExceptionType _exType, TreeNode _exNode)
		{
			ArrayList nodes = BrowserNodes(_tree);
			foreach (TreeNode node in nodes)
			{
				switch (_exType)
				{
					case TreeClearCheckExceptionType.parent:
						if (node.Parent != _exNode)
						{
							node.Checked = false;
						}
						break;
					case TreeClearCheckExceptionType.node:
						if (node != _exNode)
						{
							node.Checked = false;
						}
						break;
					default:
						node.Checked = false;
						break;
				}
			}
		}

		/// <summary>
		/// The child's icons are offset from the parent's ImageIndex. A parent at 0 gives the child
		/// 2 collapsed and 3 selected. The row is only attached as Tag and is not added to any
		/// table.
		/// </summary>
		public static void AddNode(TreeNode _treeNode, DataRow _row, string _txtColName)
		{
			TreeNode node = new TreeNode();
			node.Tag = _row;
			node.Text = _row[_txtColName].ToString().Trim();
			node.ImageIndex = _treeNode.ImageIndex + 2;
			node.SelectedImageIndex = _treeNode.ImageIndex + 3;
			_treeNode.Nodes.Add(node);
		}

		/// <summary>
		/// Calls Delete on every DataRow in the subtree before detaching the node, so every Tag
		/// must be a DataRow. In ADO.NET, Delete removes rows still in the Added state outright and
		/// marks the others Deleted until AcceptChanges.
		/// </summary>
		public static void DeleteNode(TreeNode _treeNode)
		{
			ArrayList nodes = BrowserNodes(_treeNode);
			foreach (TreeNode node in nodes)
			{
				((DataRow)node.Tag).Delete();
			}
			_treeNode.Remove();
		}

		public static void RefreshNode(TreeNode _treeNode, string _txtColName)
		{
			DataRow row = (DataRow)_treeNode.Tag;
			_treeNode.Text = row[_txtColName].ToString().Trim();
		}

		/// <summary>
		/// Returns 0 for null or top-level nodes. Otherwise it starts at 1 and adds one for each
		/// step up to a top-level node. For example, a child of a top-level node returns 2 and a
		/// grandchild returns 3.
		/// </summary>
		public static int GetNodeDeep(TreeNode _node)
		{
			if (_node == null || _node.Parent == null)
			{
				return 0;
			}
			int depth = 1;
			for (TreeNode current = _node; current.Parent != null; current = current.Parent)
			{
				depth++;
			}
			return depth;
		}

		/// <summary>
		/// Takes the largest GetNodeDeep over the subtree, including _node. The result is depth in
		/// the whole tree, not relative to _node.
		/// </summary>
		public static int GetChildNodeDeep(TreeNode _node)
		{
			ArrayList nodes = BrowserNodes(_node);
			int maxDepth = 0;
			foreach (TreeNode node in nodes)
			{
				int depth = GetNodeDeep(node);
				if (depth > maxDepth)
				{
					maxDepth = depth;
				}
			}
			return maxDepth;
		}

		public static int GetTreeDeep(TreeView _tree)
		{
			ArrayList nodes = BrowserNodes(_tree);
			int maxDepth = 0;
			foreach (TreeNode node in nodes)
			{
				int depth = GetNodeDeep(node);
				if (depth > maxDepth)
				{
					maxDepth = depth;
				}
			}
			return maxDepth;
		}

		/// <summary>
		/// Collects the node and its ancestors, then joins their texts from the top down with dots,
		/// for example "Root.A.A1". The leading dot is removed, and a null node gives "".
		/// </summary>
		public static string GetPathText(TreeNode _node)
		{
			if (_node == null)
			{
				return "";
			}
			List<TreeNode> path = new List<TreeNode>();
			path.Add(_node);
			for (; _node.Parent != null; _node = _node.Parent)
			{
				path.Add(_node.Parent);
			}
			StringBuilder builder = new StringBuilder();
			for (int i = path.Count - 1; i >= 0; i--)
			{
				builder.Append("." + path[i].Text);
			}
			string text = builder.ToString();
			if (!string.IsNullOrEmpty(text))
			{
				text = text.Substring(1);
			}
			return text;
		}

		/// <summary>
		/// Joins ids from the top ancestor down to the node with commas, for example "0,3,7". Nodes
		/// with a null Tag or a null id are skipped, and a null node gives "".
		/// </summary>
		public static string GetPathId(TreeNode _node, string _idName)
		{
			if (_node == null)
			{
				return "";
			}
			List<TreeNode> path = new List<TreeNode>();
			path.Add(_node);
			for (; _node.Parent != null; _node = _node.Parent)
			{
				path.Add(_node.Parent);
			}
			StringBuilder builder = new StringBuilder();
			for (int i = path.Count - 1; i >= 0; i--)
			{
				TreeNode node = path[i];
				if (node.Tag != null)
				{
					object id = Entity.GetProperty(node.Tag, _idName);
					if (id != null)
					{
						builder.Append("," + id.ToString());
					}
				}
			}
			string ids = builder.ToString();
			if (!string.IsNullOrEmpty(ids))
			{
				ids = ids.Substring(1);
			}
			return ids;
		}

		/// <summary>
		/// Expands every ancestor but not the node itself, which brings the node into view without
		/// opening its children.
		/// </summary>
		public static void ExpandPath(TreeNode _node)
		{
			for (TreeNode parent = _node.Parent; parent != null; parent = parent.Parent)
			{
				parent.Expand();
			}
		}

		/// <summary>
		/// Records every node whose id is positive. Expanded nodes also go into ExpandedList, and
		/// every such node's Tag goes into a lookup by id. A repeated positive id makes
		/// Dictionary.Add throw.
		/// </summary>
		public static TreeViewStateData SaveTreeViewState(TreeView _tree, string _idPropertyName, int _currentNodeId = 0)
		{
			Dictionary<int, bool> expandedList = new Dictionary<int, bool>();
			Dictionary<int, object> dataById = new Dictionary<int, object>();
			ArrayList nodes = BrowserNodes(_tree);
			foreach (TreeNode node in nodes)
			{
				int id = Entity.GetValue<int>(node.Tag, _idPropertyName);
				if (id > 0)
				{
					if (node.IsExpanded)
					{
						expandedList.Add(id, true);
					}
					dataById.Add(id, node.Tag);
				}
			}
			object selectedData = _tree.SelectedNode != null && _tree.SelectedNode.Tag != null ? _tree.SelectedNode.Tag : null;
			// With no requested id, the selected node's id is used. When a requested id is found,
			// that node's data replaces the selected data. When it is not found, the current
			// selection's data is kept alongside the requested id.
			if (_currentNodeId == 0 && selectedData != null)
			{
				_currentNodeId = Entity.GetValue<int>(selectedData, _idPropertyName);
			}
			else if (dataById.ContainsKey(_currentNodeId))
			{
				selectedData = dataById[_currentNodeId];
			}
			TreeViewStateData state = new TreeViewStateData();
			state.ExpandedList = expandedList;
			state.SelectedData = selectedData;
			state.SelectedId = _currentNodeId;
			return state;
		}

		/// <summary>
		/// Meant to be called per node while a tree is rebuilt. It expands the node only if its id
		/// was saved as expanded.
		/// </summary>
		public static void LoadNodeViewStateForExpanded(TreeNode _node, string _idPropertyName, TreeViewStateData _viewState)
		{
			if (_node == null || _viewState == null)
			{
				return;
			}
			int id = Entity.GetValue<int>(_node.Tag, _idPropertyName);
			if (_viewState.ExpandedList != null && _viewState.ExpandedList.ContainsKey(id))
			{
				_node.Expand();
			}
		}

		/// <summary>
		/// Clears the selection first, so a false return leaves nothing selected. The match uses
		/// the id read from SelectedData, not SelectedId, and the first match in pre-order wins.
		/// </summary>
		public static bool LoadNodeViewStateForSelected(TreeView _tree, string _idPropertyName, TreeViewStateData _viewState)
		{
			if (_viewState == null || _viewState.SelectedData == null)
			{
				return false;
			}
			_tree.SelectedNode = null;
			int selectedId = _viewState.SelectedData != null ? Entity.GetValue<int>(_viewState.SelectedData, _idPropertyName) : -1;
			ArrayList nodes = BrowserNodes(_tree);
			foreach (TreeNode node in nodes)
			{
				int id = Entity.GetValue<int>(node.Tag, _idPropertyName);
				if (id == selectedId)
				{
					_tree.SelectedNode = node;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Splits a format such as "{2}-{2}-{3}" into ["2","2","3"] and picks the entry for the new
		/// child's level. With a top-level parent (Level 0), the entry at index 1 gives 2. If
		/// _isAddParent is true and the parent's code is "01", the result is 4. A level past the
		/// end gives 0 before the parent's length is added. An empty format gives 0.
		/// </summary>
		public static int GetNodeCodeLen(TreeNode _parentNode, string _format, string _codeColName, bool _isAddParent)
		{
			if (string.IsNullOrEmpty(_format))
			{
				_format = "";
			}
			string format = _format.Replace(" ", "").Replace("{", "").Replace("}", "");
			string[] lengths = format.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
			if (lengths.Length == 0)
			{
				return 0;
			}
			int level = 0;
			if (_parentNode != null)
			{
				level = _parentNode.Level + 1;
			}
			int length = level < lengths.Length ? int.Parse(lengths[level]) : 0;
			if (_isAddParent && _parentNode != null && _parentNode.Tag != null)
			{
				length = Entity.GetValue<string>(_parentNode.Tag, _codeColName).Length + length;
			}
			return length;
		}

		/// <summary>
		/// With no column name, returns the topmost ancestor. Otherwise it climbs while the node's
		/// parent value differs from _topValue and the next parent has a Tag. For example, with
		/// _topValue 0, a node whose parent value is 3 climbs to node 3, whose parent value is 0,
		/// and returns it. A node with a null Tag is returned as is.
		/// </summary>
		public static TreeNode GetTopNode(TreeNode _node, string _parentName, int _topValue)
		{
			TreeNode node = _node;
			if (string.IsNullOrEmpty(_parentName))
			{
				while (node.Parent != null)
				{
					node = node.Parent;
				}
			}
			else if (node.Tag != null)
			{
				object data = node.Tag;
				int parentValue = data is DataRow ? int.Parse(((DataRow)data)[_parentName].ToString()) : Entity.GetValue<int>(data, _parentName);
				while (parentValue != _topValue && node.Parent != null && node.Parent.Tag != null)
				{
					node = node.Parent;
					data = node.Tag;
					parentValue = data is DataRow ? int.Parse(((DataRow)data)[_parentName].ToString()) : Entity.GetValue<int>(data, _parentName);
				}
			}
			return node;
		}

		/// <summary>
		/// Returns the ancestor, or the node itself, whose parent's Text equals _topText. Such an
		/// ancestor must exist: at a top-level node Parent is null, and reading its Text throws
		/// NullReferenceException.
		/// </summary>
		public static TreeNode GetTopNode(TreeNode _node, string _topText)
		{
			TreeNode node = _node;
			while (node.Parent.Text != _topText)
			{
				node = node.Parent;
			}
			return node;
		}

		/// <summary>
		/// Converts the screen cursor position to client coordinates. GetNodeAt returns null when
		/// no node is under the point.
		/// </summary>
		public static TreeNode GetTreeNodeAtPoint(TreeView _treeView)
		{
			Point point = new Point(Cursor.Position.X, Cursor.Position.Y);
			point = _treeView.PointToClient(point);
			return _treeView.GetNodeAt(point);
		}

		/// <summary>
		/// When T's simple name is "TreeNode", the node list itself is returned. Otherwise each Tag
		/// is cast with "as", so a Tag of another type becomes a null entry.
		/// </summary>
		public static List<T> GetCheckedNodes<T>(TreeView _tree)  where T : class
		{
			ArrayList nodes = BrowserNodes(_tree);
			List<TreeNode> checkedNodes = new List<TreeNode>();
			foreach (TreeNode node in nodes)
			{
				if (node.Checked)
				{
					checkedNodes.Add(node);
				}
			}
			if (typeof(T).Name == "TreeNode")
			{
				return (object)checkedNodes as List<T>;
			}
			List<T> result = new List<T>();
			foreach (TreeNode node in checkedNodes)
			{
				result.Add(node.Tag as T);
			}
			return result;
		}

		/// <summary>
		/// A null node gives an empty list. _isIncludeSelf false starts the scan at index 1, which
		/// skips _node itself.
		/// </summary>
		public static List<T> GetCheckedNodes<T>(TreeNode _node, bool _isIncludeSelf = true)  where T : class
		{
			if (_node == null)
			{
				return new List<T>();
			}
			ArrayList nodes = BrowserNodes(_node);
			List<TreeNode> checkedNodes = new List<TreeNode>();
			int start = _isIncludeSelf ? 0 : 1;
			for (int i = start; i < nodes.Count; i++)
			{
				TreeNode node = nodes[i] as TreeNode;
				if (node.Checked)
				{
					checkedNodes.Add(node);
				}
			}
			if (typeof(T).Name == "TreeNode")
			{
				return (object)checkedNodes as List<T>;
			}
			List<T> result = new List<T>();
			foreach (TreeNode node in checkedNodes)
			{
				if (_isIncludeSelf || _node != node)
				{
					result.Add(node.Tag as T);
				}
			}
			return result;
		}

		/// <summary>
		/// Asking for object returns the Tags of checked nodes. Ids of 0 or less are skipped, and
		/// the rest are joined like "3,7".
		/// </summary>
		public static string GetCheckedIds(TreeNode _node, string _proertyName, bool _isIncludeSelf = true)
		{
			List<object> checkedData = GetCheckedNodes<object>(_node, _isIncludeSelf);
			StringBuilder builder = new StringBuilder();
			foreach (object data in checkedData)
			{
				int id = Entity.GetValue<int>(data, _proertyName);
				if (id > 0)
				{
					builder.Append("," + id);
				}
			}
			string ids = builder.ToString();
			if (!string.IsNullOrEmpty(ids))
			{
				ids = ids.Substring(1);
			}
			return ids;
		}

		/// <summary>
		/// Joins the texts of checked nodes with commas. Trim only affects the ends of the whole
		/// string.
		/// </summary>
		public static string GetCheckedText(TreeNode _node, bool _isIncludeSelf = true)
		{
			List<TreeNode> checkedNodes = GetCheckedNodes<TreeNode>(_node, _isIncludeSelf);
			StringBuilder builder = new StringBuilder();
			foreach (TreeNode node in checkedNodes)
			{
				builder.Append("," + node.Text);
			}
			string text = builder.ToString();
			if (!string.IsNullOrEmpty(text))
			{
				text = text.Substring(1);
			}
			return text.Trim();
		}

		/// <summary>
		/// Tries reference equality on Tag first, then a match by integer id. If neither matches,
		/// the selected node is returned, or null when nothing is selected.
		/// </summary>
		public static TreeNode GetNodeByData(TreeView _tree, string _idName, object _data, bool _isUseCurrentNodeWhenEmpty = true)
		{
			ArrayList nodes = BrowserNodes(_tree);
			TreeNode node = GetNodeByTag(nodes, _data);
			if (node == null)
			{
				int id = Entity.GetValue<int>(_data, _idName);
				node = GetNodeById(nodes, _idName, id);
			}
			if (node == null && _isUseCurrentNodeWhenEmpty)
			{
				node = _tree.SelectedNode;
			}
			if (node == null)
			{
				return _tree.SelectedNode;
			}
			return node;
		}

		/// <summary>
		/// Returns null when no node matches and _isUseCurrentNodeWhenEmpty is false.
		/// </summary>
		public static TreeNode GetNodeById(TreeView _tree, string _idName, int _id, bool _isUseCurrentNodeWhenEmpty = true)
		{
			ArrayList nodes = BrowserNodes(_tree);
			TreeNode node = GetNodeById(nodes, _idName, _id);
			if (node == null && _isUseCurrentNodeWhenEmpty)
			{
				node = _tree.SelectedNode;
			}
			return node;
		}

		/// <summary>
		/// Walks from _curNode up through its ancestors and returns the first whose property string
		/// equals _value, using a case-sensitive comparison. The special value "NotNull" matches
		/// any non-empty value. A null _value is treated as "".
		/// </summary>
		public static TreeNode GetNodeFromPath(TreeNode _curNode, string _propertyName, string _value)
		{
			if (_value == null)
			{
				_value = "";
			}
			for (TreeNode node = _curNode; node != null; node = node.Parent)
			{
				if (node.Tag != null)
				{
					string nodeValue = Entity.GetValue<string>(node.Tag, _propertyName);
					if (_value == "NotNull")
					{
						if (!string.IsNullOrEmpty(nodeValue))
						{
							return node;
						}
					}
					else if (nodeValue != null && nodeValue.ToString().Equals(_value))
					{
						return node;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Includes direct children only and skips null Tags. Tags of another type become null
		/// entries because of "as".
		/// </summary>
		public static List<T> GetChildNodeDataList<T>(TreeNode _node)  where T : class
		{
			List<T> result = new List<T>();
			foreach (TreeNode child in _node.Nodes)
			{
				if (child.Tag != null)
				{
					result.Add(child.Tag as T);
				}
			}
			return result;
		}

		/// <summary>
		/// True when every ancestor is expanded. Top-level nodes are always true. Scroll position
		/// is not considered.
		/// </summary>
		public static bool GetNodeVisible(TreeNode _node)
		{
			if (_node.Parent == null)
			{
				return true;
			}
			TreeNode parent = _node.Parent;
			while (parent != null && parent.IsExpanded)
			{
				parent = parent.Parent;
			}
			return parent == null;
		}

		/// <summary>
		/// Gives each item the 1-based position of the reference node whose property equals the
		/// item's parent property, compared as strings. With nodes [A id 5, B id 9], items with
		/// parent "5" get 1 and items with parent "9" get 2. When several nodes match, the later
		/// one wins. Items with no match keep their previous sort value before Entity.Sort runs.
		/// </summary>
		public static List<T> SortList<T>(List<TreeNode> _referNodeList, string _referPropertyName, List<T> _list, string _listParentPropertyName, string _listSortPropertyName)  where T : class
		{
			int order = 0;
			foreach (TreeNode node in _referNodeList)
			{
				order++;
				foreach (T item in _list)
				{
					if (Entity.GetValue<string>(item, _listParentPropertyName) == Entity.GetValue<string>(node.Tag, _referPropertyName))
					{
						Entity.SetProperty(item, _listSortPropertyName, order);
					}
				}
			}
			return Entity.Sort<T>(_list, _listSortPropertyName);
		}

		/// <summary>
		/// The reference order is _referNode's subtree in pre-order, starting with _referNode
		/// itself.
		/// </summary>
		public static List<T> SortList<T>(TreeNode _referNode, string _referPropertyName, List<T> _list, string _listParentPropertyName, string _listSortPropertyName)  where T : class
		{
			List<TreeNode> referNodeList = BrowserNodesToList(_referNode);
			return SortList<T>(referNodeList, _referPropertyName, _list, _listParentPropertyName, _listSortPropertyName);
		}

		/// <summary>
		/// Uses reference equality, so an equal but separate object does not match.
		/// </summary>
		private static TreeNode GetNodeByTag(ArrayList _nodes, object _data)
		{
			foreach (TreeNode node in _nodes)
			{
				if (node.Tag == _data)
				{
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// _idName may list several properties, such as "Id,RefId". A node matches if any of them
		/// equals _id, and the first match in traversal order wins.
		/// </summary>
		private static TreeNode GetNodeById(ArrayList _nodes, string _idName, int _id)
		{
			string[] idNames = _idName.Split(',');
			foreach (TreeNode node in _nodes)
			{
				if (node.Tag != null)
				{
					foreach (string idName in idNames)
					{
						int id = Entity.GetValue<int>(node.Tag, idName);
						if (id == _id)
						{
							return node;
						}
					}
				}
			}
			return null;
		}
	}
}
