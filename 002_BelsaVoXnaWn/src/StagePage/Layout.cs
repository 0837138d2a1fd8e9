/*
 * Chapter-select page: a strip of eleven chapter buttons that can be dragged sideways, where each
 * button swaps in the matching chapter canvas. That canvas is loaded from the resource
 * "StagePage." plus the chapter name. The chosen chapter is kept in Global.当前章节, so the page
 * reopens on it. On first entry it falls back to the player's MaxSetion chapter. Update drags the
 * strip with mouse or touch and holds it between its layout position and the right mask. The
 * nested canvases bind named child elements to fields, and typed Status properties map button
 * states to the strings 选中 and 正常.
 */
using System; 
using System.Drawing; 
using System.Drawing.Drawing2D; 
using System.IO; 
using System.Linq; 
using System.Windows.Forms; 
using BelsaVo;
namespace BelsaVo.Xna.Wn.StagePage
{
	// 组件:Layout
	public class Layout : WnPageBase , IInitializeItems
	{
		/// <summary>
		/// Holds the chapter canvas currently shown. It is disposed and replaced each time a
		/// chapter button is clicked.
		/// </summary>
		private 章节Canvas 章节;

		#region 初始化方法
		public override void Initialize()
		{
			base.Initialize();

			this.DisplayBox.Visible = false;
			// Only the 正常 state of each chapter button is wired to 章节_Click. These buttons must
			// already exist, so InitializeItems of the nested canvases has to run before this.
			this.z章节选择框.z按钮.z章节1["正常"].Click +=章节_Click; 
			this.z章节选择框.z按钮.z章节2["正常"].Click +=章节_Click; 
			this.z章节选择框.z按钮.z章节3["正常"].Click +=章节_Click; 
			this.z章节选择框.z按钮.z章节4["正常"].Click +=章节_Click; 
			this.z章节选择框.z按钮.z章节5["正常"].Click +=章节_Click; 
			this.z章节选择框.z按钮.z章节6["正常"].Click +=章节_Click; 
			this.z章节选择框.z按钮.z章节7["正常"].Click +=章节_Click; 
			this.z章节选择框.z按钮.z章节8["正常"].Click +=章节_Click; 
			this.z章节选择框.z按钮.z章节9["正常"].Click +=章节_Click; 
			this.z章节选择框.z按钮.z章节10["正常"].Click +=章节_Click; 
			this.z章节选择框.z按钮.z章节11["正常"].Click +=章节_Click; 

			this.z关闭.Click += delegate { OnEndScreen();  };

			// Example: with MaxSetion 4 and no chapter remembered, the page opens on 章节4.
			Global.当前章节 = Global.当前章节 == null ? "章节" + WnData.Player.系统任务.MaxSetion : Global.当前章节;
			创建章节(Global.当前章节);
			// DrawOrder is set again after each creation, here and in 章节_Click, because each
			// chapter canvas is a new object.
			this.章节.DrawOrder = 1;	

			WnData.Player.DependDataChanged += OnDependDataChanged;  
			// WnData.Player is static, so without this removal it would keep calling
			// OnDependDataChanged on a page that has been disposed.
			this.Disposed += (a,b) => { WnData.Player.DependDataChanged -= OnDependDataChanged;  }; 
		}

		private void OnDependDataChanged(NameList list, Action callback)
		{
			// Only the chapter currently shown is refreshed. Any other chapter is built again from
			// its resource when it is next chosen.
			章节.刷新依赖项();
		}

		private void 章节_Click(Sprite obj)
		{
			// The old chapter is disposed before the new one is built. The button container's
			// name, for example 章节3, serves both as the resource suffix and as the switch key.
			this.章节.Dispose();
			string content = obj.Cntr.Name;
			创建章节(content);
			this.章节.DrawOrder = 1;
			Global.当前章节 = content;
		}
		
		private void 创建章节(string Name)
		{
			// Example: Name 章节3 loads the pnx "StagePage.章节3" and builds 章节3 from that element.
			var key = ("StagePage." + Name);
			Page.Res.LoadPnx(key);
			// Every button whose name contains 章节 is reset to 正常 before the chosen one is set to
			// 选中, so only the chosen one stays selected.
			foreach (Sprite item in this.z章节选择框.z按钮.Items)
			{
				if (item.Name.Contains("章节"))
				{
					item.Status = "正常";
				}
			}
			switch (Name)
			{
				case "章节1":
					this.章节 = Invoker.Create<章节1>(this, GetElm(key, null));
					break;
				case "章节2":
					this.章节 = Invoker.Create<章节2>(this, GetElm(key, null));
					break;
				case "章节3":
					this.章节 = Invoker.Create<章节3>(this, GetElm(key, null));
					break;
				case "章节4":
					this.章节 = Invoker.Create<章节4>(this, GetElm(key, null));
					break;
				case "章节5":
					this.章节 = Invoker.Create<章节5>(this, GetElm(key, null));
					break;
				case "章节6":
					this.章节 = Invoker.Create<章节6>(this, GetElm(key, null));
					break;
				case "章节7":
					this.章节 = Invoker.Create<章节7>(this, GetElm(key, null));
					break;
				case "章节8":
					this.章节 = Invoker.Create<章节8>(this, GetElm(key, null));
					break;
				case "章节9":
					this.章节 = Invoker.Create<章节9>(this, GetElm(key, null));
					break;
				case "章节10":
					this.章节 = Invoker.Create<章节10>(this, GetElm(key, null));
					break;
				case "章节11":
					this.章节 = Invoker.Create<章节11>(this, GetElm(key, null));
					break;
				// A name that matches no case creates no canvas and leaves the 章节 field as it was.
				default:
					break;
			}
			this.z章节选择框.z按钮[Name].Status = "选中";
		}

		/// <summary>
		/// Holds the cursor X from the previous frame of a drag. A negative value means no drag is
		/// under way, so the first frame of a press only records the position.
		/// </summary>
		float MouseDownX = -99;

		#endregion

		#region 方法

		public override void Update()
		{
			base.Update();  
			// Dragging applies only when the cursor is inside the strip's box and inside this
			// page's screen bounds, and Dy.Icon is not the pressed sprite. Each early return
			// clears the drag.
			if (Cursor.X >= z章节选择框.X && Cursor.X  <= z章节选择框.X + z章节选择框.Width && Cursor.Y >= z章节选择框.Y && Cursor.Y <= z章节选择框.Y + z章节选择框.Height)
			{ 
				if (!Scrn.GetBounds(this).Contains(Cursor.X, Cursor.Y))
				{
					MouseDownX = -99;
					return;  
				} 
				if (Dy.Icon != null && Cursor.MouseDownSprite == Dy.Icon)
				{
					MouseDownX = -99;
					return;  
				} 
				// Touch input is read through IsTouchDown and the mouse through IsPressed. Both
				// branches do the same move and clamp.
				if (Cursor.IsTouchInput)
				{
					if (!Cursor.IsTouchDown)
					{
						MouseDownX = -99;
						return; 
					}  
					if (MouseDownX >= 0)
					{
						// The strip moves by the cursor's change since the last frame. X is held
						// at or below Elm.V2.X, and the right edge stays at or beyond Scrn.Width
						// minus the mask width. Example: Scrn.Width 1000, strip width 1500, mask
						// 50 and V2.X 100 keep X between -550 and 100.
						this.z章节选择框.z按钮.X = Math.Max(Scrn.Width - this.z章节选择框.z按钮.Width - z章节选择框.z选择框右遮挡.Width, Math.Min(this.z章节选择框.z按钮.Elm.V2.X, this.z章节选择框.z按钮.X + Cursor.X - MouseDownX)); 
					}
					MouseDownX = Cursor.X;
				}  
				else
				{
					if (!Cursor.IsPressed) 
					{ 
						MouseDownX = -99;
						return; 
					} 
					if (MouseDownX >= 0)
					{
						this.z章节选择框.z按钮.X = Math.Max(Scrn.Width - this.z章节选择框.z按钮.Width - z章节选择框.z选择框右遮挡.Width, Math.Min(this.z章节选择框.z按钮.Elm.V2.X, this.z章节选择框.z按钮.X + Cursor.X - MouseDownX)); 
					}
					MouseDownX = Cursor.X;
				}
			}
		}
		#endregion

		#region 初始化组件
		public DataComponent z章节;
		public Layout.章节选择框Canvas z章节选择框;
		public Button z关闭;
		public Button z成就;
		public 关卡信息框 z关卡信息框;

		/// <summary>
		/// Each field is bound to the child element whose name is the field name without its z
		/// prefix.
		/// </summary>
		public void InitializeItems()
		{
			this.z章节 = Invoker.Create<DataComponent>( this, Elm.Child("章节"));
			this.z章节选择框 = Invoker.Create<Layout.章节选择框Canvas>( this, Elm.Child("章节选择框"));
			this.z关闭 = Invoker.Create<Button>( this, Elm.Child("关闭"));
			this.z成就 = Invoker.Create<Button>( this, Elm.Child("成就"));
			this.z关卡信息框 = Invoker.Create<关卡信息框>( this, Elm.Child("关卡信息框"));
		}


		#region 组件:章节选择框Canvas
		public class 章节选择框Canvas : Canvas , IInitializeItems
		{
			public Sprite z选择框背景;
			public 按钮Canvas z按钮;
			public Sprite z选择框右遮挡;
			public Sprite z选择框左遮挡;

			public void InitializeItems()
			{
				this.z选择框背景 = Invoker.Create<Sprite>( this, Elm.Child("选择框背景"));
				this.z按钮 = Invoker.Create<按钮Canvas>( this, Elm.Child("按钮"));
				this.z选择框右遮挡 = Invoker.Create<Sprite>( this, Elm.Child("选择框右遮挡"));
				this.z选择框左遮挡 = Invoker.Create<Sprite>( this, Elm.Child("选择框左遮挡"));
			}


			#region 组件:按钮Canvas
			public class 按钮Canvas : Canvas , IInitializeItems
			{
				// <status>状态集
				// 选中
				// 正常
				public enum 章节1State
				{
					选中,
					正常,
				}

				public 章节1StateCanvas z章节1;

				// <component>StateCanvas属性
				public class 章节1StateCanvas : StateCanvas
				{
					/// <summary>
					/// The typed Status parses the base string with Parser.ToEnum and writes back
					/// the enum name. Member names must therefore match the status strings that
					/// Layout sets directly, 正常 and 选中.
					/// </summary>
					public new 章节1State Status
					{
						get { return BelsaVo.Parser.ToEnum<章节1State>(base.Status); }
						set { base.Status = value.ToString(); }
					}
				}

				// <status>状态集
				// 选中
				// 正常
				public enum 章节2State
				{
					选中,
					正常,
				}

				public 章节2StateCanvas z章节2;

				// <component>StateCanvas属性
				public class 章节2StateCanvas : StateCanvas
				{
					public new 章节2State Status
					{
						get { return BelsaVo.Parser.ToEnum<章节2State>(base.Status); }
						set { base.Status = value.ToString(); }
					}
				}

				// <status>状态集
				// 选中
				// 正常
				public enum 章节3State
				{
					选中,
					正常,
				}

				public 章节3StateCanvas z章节3;

				// <component>StateCanvas属性
				public class 章节3StateCanvas : StateCanvas
				{
					public new 章节3State Status
					{
						get { return BelsaVo.Parser.ToEnum<章节3State>(base.Status); }
						set { base.Status = value.ToString(); }
					}
				}

				// <status>状态集
				// 选中
				// 正常
				public enum 章节4State
				{
					选中,
					正常,
				}

				public 章节4StateCanvas z章节4;

				// <component>StateCanvas属性
				public class 章节4StateCanvas : StateCanvas
				{
					public new 章节4State Status
					{
						get { return BelsaVo.Parser.ToEnum<章节4State>(base.Status); }
						set { base.Status = value.ToString(); }
					}
				}

				// <status>状态集
				// 选中
				// 正常
				public enum 章节5State
				{
					选中,
					正常,
				}

				public 章节5StateCanvas z章节5;

				// <component>StateCanvas属性
				public class 章节5StateCanvas : StateCanvas
				{
					public new 章节5State Status
					{
						get { return BelsaVo.Parser.ToEnum<章节5State>(base.Status); }
						set { base.Status = value.ToString(); }
					}
				}

				// <status>状态集
				// 选中
				// 正常
				public enum 章节6State
				{
					选中,
					正常,
				}

				public 章节6StateCanvas z章节6;

				// <component>StateCanvas属性
				public class 章节6StateCanvas : StateCanvas
				{
					public new 章节6State Status
					{
						get { return BelsaVo.Parser.ToEnum<章节6State>(base.Status); }
						set { base.Status = value.ToString(); }
					}
				}

				// <status>状态集
				// 选中
				// 正常
				public enum 章节7State
				{
					选中,
					正常,
				}

				public 章节7StateCanvas z章节7;

				// <component>StateCanvas属性
				public class 章节7StateCanvas : StateCanvas
				{
					public new 章节7State Status
					{
						get { return BelsaVo.Parser.ToEnum<章节7State>(base.Status); }
						set { base.Status = value.ToString(); }
					}
				}

				// <status>状态集
				// 选中
				// 正常
				public enum 章节8State
				{
					选中,
					正常,
				}

				public 章节8StateCanvas z章节8;

				// <component>StateCanvas属性
				public class 章节8StateCanvas : StateCanvas
				{
					public new 章节8State Status
					{
						get { return BelsaVo.Parser.ToEnum<章节8State>(base.Status); }
						set { base.Status = value.ToString(); }
					}
				}

				// <status>状态集
				// 选中
				// 正常
				public enum 章节9State
				{
					选中,
					正常,
				}

				public 章节9StateCanvas z章节9;

				// <component>StateCanvas属性
				public class 章节9StateCanvas : StateCanvas
				{
					public new 章节9State Status
					{
						get { return BelsaVo.Parser.ToEnum<章节9State>(base.Status); }
						set { base.Status = value.ToString(); }
					}
				}

				// <status>状态集
				// 选中
				// 正常
				public enum 章节10State
				{
					选中,
					正常,
				}

				public 章节10StateCanvas z章节10;

				// <component>StateCanvas属性
				public class 章节10StateCanvas : StateCanvas
				{
					public new 章节10State Status
					{
						get { return BelsaVo.Parser.ToEnum<章节10State>(base.Status); }
						set { base.Status = value.ToString(); }
					}
				}

				// <status>状态集
				// 选中
				// 正常
				public enum 章节11State
				{
					选中,
					正常,
				}

				public 章节11StateCanvas z章节11;

				// <component>StateCanvas属性
				public class 章节11StateCanvas : StateCanvas
				{
					public new 章节11State Status
					{
						get { return BelsaVo.Parser.ToEnum<章节11State>(base.Status); }
						set { base.Status = value.ToString(); }
					}
				}
				

				/// <summary>
				/// These canvases must exist before Layout.Initialize hooks their 正常 states.
				/// </summary>
				public void InitializeItems()
				{
					this.z章节1 = Invoker.Create<章节1StateCanvas>( this, Elm.Child("章节1"));
					this.z章节2 = Invoker.Create<章节2StateCanvas>( this, Elm.Child("章节2"));
					this.z章节3 = Invoker.Create<章节3StateCanvas>( this, Elm.Child("章节3"));
					this.z章节4 = Invoker.Create<章节4StateCanvas>( this, Elm.Child("章节4"));
					this.z章节5 = Invoker.Create<章节5StateCanvas>( this, Elm.Child("章节5"));
					this.z章节6 = Invoker.Create<章节6StateCanvas>( this, Elm.Child("章节6"));
					this.z章节7 = Invoker.Create<章节7StateCanvas>( this, Elm.Child("章节7"));
					this.z章节8 = Invoker.Create<章节8StateCanvas>( this, Elm.Child("章节8"));
					this.z章节9 = Invoker.Create<章节9StateCanvas>( this, Elm.Child("章节9"));
					this.z章节10 = Invoker.Create<章节10StateCanvas>( this, Elm.Child("章节10"));
					this.z章节11 = Invoker.Create<章节11StateCanvas>( this, Elm.Child("章节11"));
				}


			}
			#endregion
		}
		#endregion
		#endregion
	}
}
