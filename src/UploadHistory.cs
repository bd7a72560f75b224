/*
 * Shows the upload log stored as XML under the local application data folder as a two-level tree,
 * with dates at the top and their links beneath. Loading reads each uploads/Date element's date
 * attribute and each child Link's link attribute. A right-click records the clicked link or date
 * in fields and attaches a context menu whose handlers later read those fields. Deleting reloads
 * the file, removes the matching XML element and tree node, then saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using System.IO;

namespace ScreenGrabber {
	public class UploadHistory : System.Windows.Forms.Form {
			
		/// <summary>
		/// Same file is read at construction and rewritten on every delete.
		/// </summary>
		private string path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), @"ScreenGrabber\data.xml");
		/// <summary>
		/// Set by the right-click handler and read later by the delete handlers, so a menu item
		/// only acts on the last right-clicked node.
		/// </summary>
		private string selectedDate;
		private string selectedURL;
		private System.Windows.Forms.ContextMenu cm;
		private System.ComponentModel.IContainer components = null;
		private NoFocusButton btnClose;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.GroupBox groupBox1;

		public UploadHistory() {
			InitializeComponent();
			loadElements(path, treeView1);			
		}
		private void btnClose_Click(object sender, System.EventArgs e) {
			Close();
		}
		private void treeView1_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e) {
			// Level 1 is a link node, so double-clicking a date node does nothing.
			if (e.Button == System.Windows.Forms.MouseButtons.Left && treeView1.SelectedNode.Level == 1) {
				System.Diagnostics.Process.Start(e.Node.Text);
			}
		}

		public void loadElements(string xmlPath, TreeView tree) {
			if(System.IO.File.Exists(xmlPath)) {
				XmlDocument doc = new XmlDocument();
				// A null resolver stops the load from fetching external DTDs or entities.
				doc.XmlResolver = null;
				doc.Load(xmlPath);
				tree.Nodes.Clear();
				tree.BeginUpdate();
				
				XmlNodeList datelist = doc.SelectNodes("uploads/Date");
				foreach (XmlNode dateNode in datelist) {
					string date = dateNode.Attributes["date"].Value;
					// Inserting at index 0 reverses file order: dates A then B in the XML display
					// as B above A, so later entries show first.
					TreeNode parent = tree.Nodes.Insert(0, date);
					
					XmlNodeList linklist = dateNode.SelectNodes("Link");
					foreach (XmlNode linkNode in linklist) {
						string link = linkNode.Attributes["link"].Value;
						parent.Nodes.Insert(0, link);
					}
				}
				tree.EndUpdate();
			}
		}
		private void treeView1_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e) {
			// Selects the node explicitly because the delete code later works on SelectedNode and
			// its Parent.
			treeView1.SelectedNode = e.Node;
			if (e.Button == System.Windows.Forms.MouseButtons.Right) {
				if(treeView1.SelectedNode.Level == 1) {
					this.selectedURL = treeView1.SelectedNode.Text;
					this.selectedDate = treeView1.SelectedNode.Parent.Text;
					cm = new ContextMenu();
					cm.MenuItems.Add("Copy", new EventHandler(this.copyURL_onClick));
					cm.MenuItems.Add("-");
					cm.MenuItems.Add("Delete", new EventHandler(this.deleteURL_onClick));
					treeView1.SelectedNode.ContextMenu = cm;
				}
				if(treeView1.SelectedNode.Level == 0) {
					this.selectedDate = treeView1.SelectedNode.Text;
					cm = new ContextMenu();
					cm.MenuItems.Add("Delete", new EventHandler(this.deleteMonth_onClick));
					treeView1.SelectedNode.ContextMenu = cm;
				}
			}
		}
		private void copyURL_onClick(Object sender, System.EventArgs e) {
			System.Windows.Clipboard.SetText(this.selectedURL);
		}
		
		private void deleteURL_onClick(Object sender, System.EventArgs e) {
			deleteElements(this.path, "RemoveURL");
		}
		
		private void deleteMonth_onClick(Object sender, System.EventArgs e) {
			myMessageBox confirm = new myMessageBox("", "Are you sure you want to delete " + this.selectedDate + "?", "Yes", "No", SystemIcons.Question, new Point(Cursor.Position.X, Cursor.Position.Y));
			confirm.Show();
			confirm.Activate();
			// Deletion runs only when Yes is clicked, while URL deletion has no confirmation.
			confirm.btnYes_OnClick += new EventHandler(confirm_btnYes_OnClick);
		}
		
		private void confirm_btnYes_OnClick(Object sender, System.EventArgs e) {
			deleteElements(this.path, "RemoveDate");
		}
		
		/// <summary>
		/// Any type other than "RemoveDate" removes Link elements whose text equals selectedURL
		/// under every Date matching selectedDate.
		/// </summary>
		public void deleteElements(string xmlPath, string type) {
			if(System.IO.File.Exists(xmlPath)) {
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(xmlPath);
				
				XmlNodeList datelist = doc.SelectNodes("uploads/Date");
				foreach (XmlNode dateNode in datelist) {
					string date = dateNode.Attributes["date"].Value;
					
					if(date == this.selectedDate) {
						
						if(type == "RemoveDate") {
							doc.SelectSingleNode("uploads").RemoveChild(dateNode);
							treeView1.Nodes.Remove(treeView1.SelectedNode);
						} else {
							XmlNodeList linklist = dateNode.SelectNodes("Link");
							foreach (XmlNode linkNode in linklist) {
								string link = linkNode.Attributes["link"].Value;
								
								if(link == this.selectedURL) {
									dateNode.RemoveChild(linkNode);
									// An emptied date element is removed too, so the file never
									// keeps a date without links.
									if(! dateNode.HasChildNodes) {
										doc.SelectSingleNode("uploads").RemoveChild(dateNode);
										treeView1.Nodes.Remove(treeView1.SelectedNode.Parent);
									} else { 
										treeView1.SelectedNode.Remove();
									}
								}
							}
						}
					}
				}
				doc.Save(this.path);
			}
		}

		private void UploadHistory_FormClosed(object sender, FormClosedEventArgs e) {
			// Releases the form's resources as soon as it closes rather than waiting for the
			// finalizer.
			base.Dispose();
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UploadHistory));
			this.btnClose = new NoFocusButton();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.AutoSize = true;
			this.btnClose.Location = new System.Drawing.Point(164, 239);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// treeView1
			// 
			this.treeView1.Indent = 15;
			this.treeView1.LabelEdit = true;
			this.treeView1.Location = new System.Drawing.Point(6, 19);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(222, 197);
			this.treeView1.TabIndex = 2;
			this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
			this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.treeView1);
			this.groupBox1.Location = new System.Drawing.Point(4, 7);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(235, 229);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Log";
			// 
			// UploadHistory
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(244, 266);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UploadHistory";
			this.Text = "Image Upload Log";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UploadHistory_FormClosed);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
