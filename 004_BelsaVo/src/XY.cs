using System;

namespace BelsaVo
{
	/// <summary>
	/// 每个XY坐标都是用一个整数表示的。
	/// </summary>
	public struct XY
	{
		#region One Public Member !!!
		/// <summary>
		/// 某种情况下代表 x
		/// </summary>
		public int x;
		/// <summary>
		/// 某种情况下代表 y
		/// 通过下面两个组合成新的整数，一般用于记录自己解析的结果
		/// </summary>
		public int y;

		/// <summary>
		/// 通过自己的成员计算用于Hash的整数
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Example: (3,4) hashes to 262147. Combined coordinates overflow this value, which
			// changes only collision rates, not correctness.
			return x+y*65536;
		}
		#endregion

		#region ==、!=
		public override bool Equals(object o)
		{
			// Casting a non-XY or null argument throws instead of returning false.
			return this == (XY)o;
		}
		/// <summary>
		/// 重载==
		/// </summary>
		/// <param name="xy1"></param>
		/// <param name="xy2"></param>
		/// <returns></returns>
		public static bool operator == (XY xy1, XY xy2)
		{
			return xy1.x == xy2.x && xy1.y == xy2.y;
		}
		/// <summary>
		/// 重载!=
		/// </summary>
		/// <param name="xy1"></param>
		/// <param name="xy2"></param>
		/// <returns></returns>
		public static bool operator != (XY xy1, XY xy2)
		{
			return xy1.x != xy2.x ||
				xy1.y != xy2.y;
		}
		#endregion

		#region 构造、移动
		/// <summary>
		/// 构造新对象
		/// </summary>
		/// <param name="xx"></param>
		/// <param name="yy"></param>
		public XY(int xx, int yy)
		{
			x = xx;
			y = yy;
		}
		#region 无效值
        /// <summary>
        /// 表示一个 Pass 坐标
        /// </summary>
		public static XY Pass	// 指示Pass
		{ get { return new XY(0,0); } }
        /// <summary>
        /// 表示一个 None 坐标
        /// </summary>
		public static XY None	// 指示无效非法值
		{ get { return new XY(0,0); } }
        /// <summary>
        /// 表示一个 认输 坐标
        /// </summary>
		public static XY Resign	// 指示无效非法值
		{ get { return new XY(-99,-99); } }

        /// <summary>
        /// 表示一个 未知 坐标
        /// </summary>
        public static XY UnKnown	// 指示无效非法值
        { get { return Resign; } }
        #endregion

        /// <summary>
        /// 直接将当前坐标加上 xy 的 x和y，结果就是自己的最终形式
        /// </summary>
        /// <param name="xy"></param>
        public void Add( XY xy ) 
        {
            x += xy.x;
            y += xy.y;
        }
		#endregion

		#region 判断
        /// <summary>
        /// 判断自己是否是 Pass 等效值
        /// </summary>
		public bool IsPass	{ get { return x == 0 && y == 0; } }
        /// <summary>
        /// 判断自己是否是 认输 等效值
        /// </summary>
		public bool IsResign	{ get { return x == -99 && y == -99; } }
        /// <summary>
        /// 判断自己是否是 无效 等效值
        /// </summary>
		public bool IsNone	{ get { return x == 0 && y == 0; } }	// same as pass

		/// <summary>
		/// 目前仅用在围棋上。
		/// </summary>
		/// <param name="xy"></param>
		/// <returns></returns>
		public bool IsNearBy( XY xy )
		{
			// With this metric, 2 means a single orthogonal step, so diagonals are excluded.
			return Distance(xy) == 2;
		}
		#endregion
		
		#region static Combine... 组合成单个坐标
		/// <summary>
		/// 将两个颜色坐标组合成一个坐标，方便以Hashtable方式传递数据给 SubSquare
		/// 低两个字节组成一个颜色坐标，高位代表另一个颜色
		/// 都是用 0x010200 的形式表示，( 1， 2) ==> (B1, B2)
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <returns></returns>
		public static XY Combine( XY from, XY to )
		{
			// Each part is packed into bits 16 to 23 and 8 to 15, so coordinates must be 0 to 255.
			// Example: (1,2)+(3,4) becomes (0x010300, 0x020400).
			return new XY( (from.x<<16) | (to.x<<8), (from.y<<16) | (to.y<<8) );
		}
		/// <summary>
		/// 根据不同的关系，将两个坐标组合为一个
		/// </summary>
		/// <param name="xy1"></param>
		/// <param name="xy2"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		public static XY Combine( XY xy1, XY xy2, CombineKey key )
		{
			switch( key )
			{
				case CombineKey.AR:
					return XY.Combine( xy1, xy2 );
				case CombineKey.LN:
				{
					// LN orders the pair by x, so either argument order gives the same key.
					if( xy1.x <= xy2.x )
						return XY.Combine( xy1, xy2 );
					else
						return XY.Combine( xy2, xy1 );
				}
				case CombineKey.DD:
				case CombineKey.SL:
				{
					// DD and SL normalise to min and max corners, so the two points become the
					// corners of a box.
					return XY.Combine( 
						new XY(Math.Min(xy1.x,xy2.x),Math.Min(xy1.y,xy2.y)), 
						new XY(Math.Max(xy1.x,xy2.x),Math.Max(xy1.y,xy2.y)) );
				}
				default:
					throw Gbl.Exception();
			}
		}
		/// <summary>
		/// 将 Combine 产生的 xy 拆成两份，第一份。
		/// </summary>
		public XY Seperate1	{ get { return new XY((x&0xff0000)>>16,(y&0xff0000)>>16); } }
		/// <summary>
		/// 将 Combine 产生的 xy 拆成两份，第一份。
		/// </summary>
		public int Seperate1X	{ get { return (x&0xff0000)>>16; } }
		/// <summary>
		/// 将 Combine 产生的 xy 拆成两份，第一份。
		/// </summary>
		public int Seperate1Y	{ get { return (y&0xff0000)>>16; } }
        /// <summary>
        /// 将 Combine 产生的 xy 拆成两份，第二份。
        /// </summary>
		public XY Seperate2	{ get { return new XY((x&0xff00)>>8,(y&0xff00)>>8); } }
		/// <summary>
		/// 将 Combine 产生的 xy 拆成两份，第二份。
		/// </summary>
		public int Seperate2X	{ get { return (x&0xff00)>>8; } }
		/// <summary>
		/// 将 Combine 产生的 xy 拆成两份，第二份。
		/// </summary>
		public int Seperate2Y	{ get { return (y&0xff00)>>8; } }

		/// <summary>
		/// 判断是否是由两个坐标 Combine 而成的
		/// </summary>
		public bool IsCombine	{ get { return x>=256; } }
		#endregion

        #region 移动、相邻坐标
        /// <summary>
        /// 当前坐标的上方相邻坐标
        /// </summary>
		public XY Up		{ get { return new XY(x,y-1); } }
        /// <summary>
        /// 当前坐标的下方相邻坐标
        /// </summary>
		public XY Down		{ get { return new XY(x,y+1); } }
        /// <summary>
        /// 当前坐标的左方相邻坐标
        /// </summary>
		public XY Left		{ get { return new XY(x-1,y); } }
        /// <summary>
        /// 当前坐标的右方相邻坐标
        /// </summary>
		public XY Right		{ get { return new XY(x+1,y); } }
        /// <summary>
        /// 获取与当前坐标在同一列、上方相邻坐标
        /// </summary>
		public XY Top		{ get { return new XY(x,y-1); } }
        /// <summary>
        /// 获取与当前坐标在同一列、下方相邻坐标
        /// </summary>
		public XY Bottom	{ get { return new XY(x,y+1); } }
        /// <summary>
        /// 获取当前坐标的左上方邻点
        /// </summary>
		public XY TopLeft	{ get { return new XY(x-1,y-1); } }
        /// <summary>
        /// 获取当前坐标的右上方邻点
        /// </summary>
		public XY TopRight	{ get { return new XY(x+1,y-1); } }
        /// <summary>
        /// 获取当前坐标的左下方邻点
        /// </summary>
		public XY BottomLeft{ get { return new XY(x-1,y+1); } }
        /// <summary>
        /// 获取当前坐标的右下方邻点
        /// </summary>
		public XY BottomRight{ get { return new XY(x+1,y+1); } }
		/// <summary>
		/// 返回一个反转坐标（x和y换位）
		/// </summary>
		public XY Swap	{ get { return new XY(y,x); } }
		#endregion

		#region ToString、Parse
        /// <summary>
        /// 坐标转换为字符串形式，如果是combine的，则返回 x.ToString(:)....
        /// </summary>
        /// <returns></returns>
		public override string ToString()
		{
			if( IsCombine )
				return Seperate1+":"+Seperate2;
			if( IsPass )
				return "*";
			if( IsResign )
				return "Resign";
			// Coordinates are 1-based letters. Example: (1,2) becomes "ab".
			return ((char)( 'a' + (x-1))).ToString()+((char)('a'+(y-1))).ToString();
		}

		/// <summary>
		/// 协助围棋底层接口的实现，通过高层调用
		/// 直接将字符串翻译成坐标（内部解析用）
		/// </summary>
		/// <param name="coor"></param>
		/// <returns></returns>
		public static XY Parse( string coor )
		{
			// "Pass" is matched without case; every other format is strict lowercase.
			if( coor == "*" || coor.Equals( "Pass", StringComparison.CurrentCultureIgnoreCase ) )
				return XY.Pass;
			
			#region 有效性验证
			// firstly, validate those ilegal chars.
			if( coor.Length != 2 && coor.Length != 5 )	throw Gbl.Exception("非法坐标格式："+coor);
			if( coor[0] < 'a' || 'z' < coor[0] )		throw Gbl.Exception("非法坐标格式："+coor);
			if( coor[1] < 'a' || 'z' < coor[1] )		throw Gbl.Exception("非法坐标格式："+coor);
			#endregion
			
			if( coor.Length == 2 )
				return new XY(coor[0]-'a'+1,coor[1]-'a'+1);

			if( coor[2] != ':' )						throw Gbl.Exception("非法坐标格式："+coor);
			if( coor[3] < 'a' || 'z' < coor[3] )		throw Gbl.Exception("非法坐标格式："+coor);
			if( coor[4] < 'a' || 'z' < coor[4] )		throw Gbl.Exception("非法坐标格式："+coor);

			XY xy1 = new XY(coor[0]-'a'+1,coor[1]-'a'+1);
			XY xy2 = new XY(coor[3]-'a'+1,coor[4]-'a'+1);
			return XY.Combine( xy1, xy2 );
		}
		#endregion

		#region Write 写到 Stream
        /// <summary>
        /// 从一个流中读取坐标
        /// </summary>
		public static XY Read(System.IO.BinaryReader br)
		{
			ushort xy = br.ReadUInt16();
			// One byte per axis, x low. Round trips only hold for values 0 to 255.
			return new XY( xy%256, xy/256 );
		}
        /// <summary>
        /// 将当前坐标写到一个流中，方便持久化或者传输
        /// </summary>
        public void Write( System.IO.BinaryWriter bw )
		{
			bw.Write( (ushort)( x + y*256 ) );
		}
		#endregion

		#region 围棋方向、距离
		/// <summary>
		/// 获取两个坐标之间的围棋意义上的距离，一格是1，斜是2，转一个弯就是3，欧几里德距离转换成棋盘距离的积分次幂
		/// </summary>
		public int Distance( XY xy )
		{
			int dx = Math.Abs( x - xy.x );
			int dy = Math.Abs( y - xy.y );
			// Example: dx=1, dy=3 gives 7. The larger axis is weighted double.
			if( dx <= dy )
				return dx + dy*2;
			else
				return dx*2+dy;
		}
		/// <summary>
		/// 获取两个坐标之间在x和y方向的距离
		/// </summary>
		/// <param name="xy"></param>
		/// <returns></returns>
		public XY DistanceXY( XY xy )
		{
			return new XY( Math.Abs(x - xy.x), Math.Abs(y - xy.y) );
		}

		/// <summary>
		/// 计算方向，能否根据当前的点计算出方向（注意，该坐标和 xy 不能相等）
		/// </summary>
		/// <param name="xy"></param>
		/// <returns></returns>
		public int GetDirFrom( XY xy )
		{
			// Direction codes: 0 left, 1 up, 2 right, 3 down, 4 to 7 diagonals. Equal points give
			// 1.
			if( xy.x > x )
			{
				if( xy.y > y )//右下
					return 6;
				else if( xy.y >= y )//正右
					return 2;
				else//右上
					return 5;
			}
			else if( xy.x < x )
			{
				if( xy.y > y )//左下
					return 7;
				else if( xy.y >= y )//正左
					return 0;
				else
					return 4;
			}
			else
			{
				if( xy.y <= y )//正上
					return 1;
				else//正下
					return 3;
			}
		}

		/// <summary>
		/// 获取坐标方向，不仅如此，而且返回附头的角度
		/// </summary>
		/// <param name="xy"></param>
		/// <param name="dir2"></param>
		/// <returns></returns>
		public int GetDirFrom( XY xy, out int dir2 )
		{
            int dx = Math.Abs(xy.x - x);
			int dy = Math.Abs(xy.y - y);
			// Pure horizontal or vertical cases fall into the diagonal branches. dir2 is the
			// nearer orthogonal code.
			if( xy.x > x )
			{
				if( xy.y > y )//右下
				{
					dir2 = dx>dy?2:3;
					return 6;
				}
				else//右上
				{
					dir2 = dx>dy?2:1;
					return 5;
				}
			}
			else
			{
				if( xy.y > y )//左下
				{
					dir2 = dx>dy?0:3;
					return 7;
				}
				else//左上
				{
					dir2 = dx>dy?0:1;
					return 4;
				}
			}
		}
		/// <summary>
		/// 根据方向获取坐标值
		/// </summary>
		public XY Dir( int d )
		{
			XY xy = new XY(x,y);
			// Cases -1 and 8 alias 3 and 4, and unknown codes return the point unchanged.
			switch( d )
			{
				case 0: xy.x--; break;
				case 1: xy.y--; break;
				case 2: xy.x++; break;
				case -1:
				case 3: xy.y++; break;
				case 4:
				case 8: xy.x--; xy.y--; break;
				case 5: xy.x++; xy.y--; break;
				case 6: xy.x++; xy.y++; break;
				case 7: xy.x--; xy.y++; break;
			}
			return xy;
		}

		/// <summary>
		/// 上下左右，从 左 开始，顺时针。
		/// </summary>
		public System.Collections.Generic.IEnumerable<XY> Dir4
		{
			get
			{
				// Index 0 is left, then up, right, down; DL, DR and DB rely on this order.
				yield return new XY(x - 1, y);
				yield return new XY(x, y - 1);
				yield return new XY(x + 1, y);
				yield return new XY(x, y + 1);
			}
		}

		/// <summary>
		/// 边上相邻坐标和斜线相邻坐标，从 左 开始，顺时针。
		/// </summary>
		public System.Collections.Generic.IEnumerable<XY> Dir8
		{
			get
			{
				foreach ( XY xy in Dir4 )
					yield return xy;
				// Indices 4 to 7 are the diagonals following Dir4, which D4, D5 and D4B assume.
				yield return new XY( x - 1, y - 1 );
				yield return new XY( x + 1, y - 1 );
				yield return new XY( x + 1, y + 1 );
				yield return new XY( x - 1, y + 1 );
			}
		} // Dir8

		/// <summary>
		/// Dir4 的顺序索引在逆时针方向是减一
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		public static int DL( int d )
		{
			return d==0?3:d-1;
		}

		/// <summary>
		/// Dir4 的顺序索引在顺时针方向是加一
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		public static int DR( int d )
		{
			return d==3?0:d+1;
		}
		/// <summary>
		/// Dir8 的顺序从 x 方向开始 (x-1,y)，所以 上 方向的索引是 4 了
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		public static int D4( int d )
		{
			return d+4;
		}
		/// <summary>
		/// Dir8 的逆时针前一个
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		public static int D5( int d )
		{
			return d==3?4:d+5;
		}
		/// <summary>
		/// Dir4 的对方（上下左右）
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		public static int DB( int d )
		{
			return (d+2)%4;
		}
		/// <summary>
		/// Dir8 的对方（上下左右）
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		public static int D4B( int d )
		{
			return d-4;
		}
		/// <summary>
		/// Dir8 的对方顺时针+1
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		public static int D5B( int d )
		{
			return d==4?3:d-5;
		}
		/// <summary>
		/// 根据横纵方向，判断出斜线方向
		/// </summary>
		/// <param name="d1"></param>
		/// <param name="d2"></param>
		/// <returns></returns>
		public static int DiagDir( int d1, int d2 )
		{
			switch( d1 )
			{
				case 0://左
					return d2==1?4:7;
				case 1://上
					return d2==0?4:5;
				case 2://右
					return d2==1?5:6;
				case 3://下
					return d2==0?7:6;
			}
			// Code 4 is also returned for any unknown d1.
			return 4;
		}
		#endregion

		#region 遍历整盘函数、记录方向的枚举
		#region 遍历整盘函数
		/// 生成19路整盘上的所有坐标。
		/// 能帮助遍历棋盘而不用上百次做老掉牙的循环。
		public static System.Collections.Generic.IEnumerable<XY> EnumBoard19
		{
			get
			{
				for( int y = 1; y <= 19; y ++ )
					for( int x = 1; x <= 19; x ++ )
						yield return new XY(x,y);
			}
		}
		#endregion
		#endregion

		#region CombineKey 记录两个坐标的组合方式
		/// <summary>
		/// 组合枚举，记录两个坐标的组合方式
		/// </summary>
		public enum CombineKey
		{
			/// <summary>
			/// arrow
			/// </summary>
			AR,
			/// <summary>
			/// label
			/// </summary>
			LN,
			/// <summary>
			/// double dot
			/// </summary>
			DD,
			/// <summary>
			/// select
			/// </summary>
			SL
		}
		#endregion

	}
}
