namespace VL1.Interface.Components.Table {
    partial class BookRowImage {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.coverPic = new System.Windows.Forms.PictureBox();
            this.title = new System.Windows.Forms.Label();
            this.author = new System.Windows.Forms.Label();
            this.format = new System.Windows.Forms.Label();
            this.publisher = new System.Windows.Forms.Label();
            this.price = new System.Windows.Forms.Label();
            this.pages = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simpleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mediumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fullToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.addToReadingLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.similarItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.checkAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uncheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.coverPic)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // coverPic
            // 
            this.coverPic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.coverPic.ErrorImage = null;
            this.coverPic.Location = new System.Drawing.Point(4, 4);
            this.coverPic.Name = "coverPic";
            this.coverPic.Size = new System.Drawing.Size(92, 93);
            this.coverPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coverPic.TabIndex = 0;
            this.coverPic.TabStop = false;
            this.coverPic.DoubleClick += new System.EventHandler(this.coverPic_DoubleClick);
            this.coverPic.MouseDown += new System.Windows.Forms.MouseEventHandler(this.coverPic_MouseDown);
            // 
            // title
            // 
            this.title.AutoSize = true;
            this.title.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.title.Location = new System.Drawing.Point(119, 4);
            this.title.Name = "title";
            this.title.Size = new System.Drawing.Size(41, 13);
            this.title.TabIndex = 1;
            this.title.Text = "label1";
            this.title.DoubleClick += new System.EventHandler(this.title_DoubleClick);
            this.title.Click += new System.EventHandler(this.title_Click);
            // 
            // author
            // 
            this.author.AutoSize = true;
            this.author.Location = new System.Drawing.Point(137, 28);
            this.author.Name = "author";
            this.author.Size = new System.Drawing.Size(35, 13);
            this.author.TabIndex = 2;
            this.author.Text = "label1";
            this.author.DoubleClick += new System.EventHandler(this.author_DoubleClick);
            this.author.Click += new System.EventHandler(this.author_Click);
            // 
            // format
            // 
            this.format.AutoSize = true;
            this.format.Location = new System.Drawing.Point(137, 45);
            this.format.Name = "format";
            this.format.Size = new System.Drawing.Size(35, 13);
            this.format.TabIndex = 3;
            this.format.Text = "label1";
            this.format.DoubleClick += new System.EventHandler(this.format_DoubleClick);
            this.format.Click += new System.EventHandler(this.format_Click);
            // 
            // publisher
            // 
            this.publisher.AutoSize = true;
            this.publisher.Location = new System.Drawing.Point(137, 62);
            this.publisher.Name = "publisher";
            this.publisher.Size = new System.Drawing.Size(35, 13);
            this.publisher.TabIndex = 4;
            this.publisher.Text = "label1";
            this.publisher.DoubleClick += new System.EventHandler(this.publisher_DoubleClick);
            this.publisher.Click += new System.EventHandler(this.publisher_Click);
            // 
            // price
            // 
            this.price.AutoSize = true;
            this.price.Location = new System.Drawing.Point(137, 75);
            this.price.Name = "price";
            this.price.Size = new System.Drawing.Size(35, 13);
            this.price.TabIndex = 5;
            this.price.Text = "label1";
            this.price.DoubleClick += new System.EventHandler(this.price_DoubleClick);
            this.price.Click += new System.EventHandler(this.price_Click);
            // 
            // pages
            // 
            this.pages.AutoSize = true;
            this.pages.Location = new System.Drawing.Point(240, 75);
            this.pages.Name = "pages";
            this.pages.Size = new System.Drawing.Size(35, 13);
            this.pages.TabIndex = 6;
            this.pages.Text = "label1";
            this.pages.DoubleClick += new System.EventHandler(this.pages_DoubleClick);
            this.pages.Click += new System.EventHandler(this.pages_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(358, 74);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBox1.Size = new System.Drawing.Size(55, 17);
            this.checkBox1.TabIndex = 7;
            this.checkBox1.Text = "Import";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem,
            this.toolStripSeparator2,
            this.addToReadingLogToolStripMenuItem,
            this.similarItemsToolStripMenuItem,
            this.toolStripSeparator1,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator3,
            this.checkAllToolStripMenuItem,
            this.uncheckAllToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(182, 176);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.simpleToolStripMenuItem,
            this.mediumToolStripMenuItem,
            this.fullToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.viewToolStripMenuItem.Text = "View";
            this.viewToolStripMenuItem.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // simpleToolStripMenuItem
            // 
            this.simpleToolStripMenuItem.Name = "simpleToolStripMenuItem";
            this.simpleToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.simpleToolStripMenuItem.Text = "Simple";
            this.simpleToolStripMenuItem.Click += new System.EventHandler(this.simpleToolStripMenuItem_Click);
            // 
            // mediumToolStripMenuItem
            // 
            this.mediumToolStripMenuItem.Name = "mediumToolStripMenuItem";
            this.mediumToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.mediumToolStripMenuItem.Text = "Medium";
            this.mediumToolStripMenuItem.Click += new System.EventHandler(this.mediumToolStripMenuItem_Click);
            // 
            // fullToolStripMenuItem
            // 
            this.fullToolStripMenuItem.Name = "fullToolStripMenuItem";
            this.fullToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.fullToolStripMenuItem.Text = "Full";
            this.fullToolStripMenuItem.Click += new System.EventHandler(this.fullToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(178, 6);
            // 
            // addToReadingLogToolStripMenuItem
            // 
            this.addToReadingLogToolStripMenuItem.Name = "addToReadingLogToolStripMenuItem";
            this.addToReadingLogToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.addToReadingLogToolStripMenuItem.Text = "Add To Reading Log";
            this.addToReadingLogToolStripMenuItem.Click += new System.EventHandler(this.addToReadingLogToolStripMenuItem_Click);
            // 
            // similarItemsToolStripMenuItem
            // 
            this.similarItemsToolStripMenuItem.Name = "similarItemsToolStripMenuItem";
            this.similarItemsToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.similarItemsToolStripMenuItem.Text = "Similar Items";
            this.similarItemsToolStripMenuItem.ToolTipText = "Gets similar titles from Amazon.com.  Opens the Shop window.";
            this.similarItemsToolStripMenuItem.Click += new System.EventHandler(this.similarItemsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(178, 6);
            // 
            // checkAllToolStripMenuItem
            // 
            this.checkAllToolStripMenuItem.Name = "checkAllToolStripMenuItem";
            this.checkAllToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.checkAllToolStripMenuItem.Text = "Check All";
            this.checkAllToolStripMenuItem.Click += new System.EventHandler(this.checkAllToolStripMenuItem_Click);
            // 
            // uncheckAllToolStripMenuItem
            // 
            this.uncheckAllToolStripMenuItem.Name = "uncheckAllToolStripMenuItem";
            this.uncheckAllToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.uncheckAllToolStripMenuItem.Text = "Uncheck All";
            this.uncheckAllToolStripMenuItem.Click += new System.EventHandler(this.uncheckAllToolStripMenuItem_Click);
            // 
            // BookRowImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.pages);
            this.Controls.Add(this.price);
            this.Controls.Add(this.publisher);
            this.Controls.Add(this.format);
            this.Controls.Add(this.author);
            this.Controls.Add(this.title);
            this.Controls.Add(this.coverPic);
            this.Name = "BookRowImage";
            this.Size = new System.Drawing.Size(428, 100);
            this.DoubleClick += new System.EventHandler(this.BookRowImage_DoubleClick);
            this.Click += new System.EventHandler(this.BookRowImage_Click);
            ((System.ComponentModel.ISupportInitialize)(this.coverPic)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox coverPic;
        private System.Windows.Forms.Label title;
        private System.Windows.Forms.Label author;
        private System.Windows.Forms.Label format;
        private System.Windows.Forms.Label publisher;
        private System.Windows.Forms.Label price;
        private System.Windows.Forms.Label pages;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simpleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mediumToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fullToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToReadingLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem similarItemsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem checkAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uncheckAllToolStripMenuItem;

    }
}
