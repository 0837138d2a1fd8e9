/*
 * A sprite container that builds child sprites from layout elements through Invoker.Create, using
 * either named children of its own element or an element looked up by resource key.
 */
using System;

namespace BelsaVo.Xna
{
    public class Canvas : Sprite
    {
        public bool IsDialog ;

        public Canvas() // Crucial
        {
        }

        /// <summary>
        /// Creates one child per key, but returns only the last one created, or null when no keys
        /// are passed.
        /// </summary>
        public Sprite CreateItems( params string[] keys )
        {
            Sprite sp = null ;
            foreach ( var k in keys )
            {
                PnxElm e = Elm.Child( k ) ;
                sp = Invoker.Create( this, e ) ;
            }
            return sp ;
        }
        
        public Canvas CreateCntr( ResKey rk )
        {
            // A dot splits the name, so "a.b" looks up "a" and passes "b" to GetElm as the inner
            // path; a dot at position 0 leaves the name whole.
            int p = rk.Name.IndexOf( '.' ) ;
            string XPath2 = null ;
            if ( p > 0 )
            {
                XPath2 = rk.Name.Substring( p + 1 ) ;
                rk = new ResKey { Prefix = rk.Prefix, Name = rk.Name.Substring( 0, p ) } ;
            }
            PnxElm e = this.GetElm( rk, XPath2 ) ;
            return Invoker.Create<Canvas>( this, e ) ;
        }
        /// <summary>
        /// Creates a child for every element under the looked-up element and discards the created
        /// sprites.
        /// </summary>
        public void CreateCntrInsideItems( ResKey rk )
        {
            PnxElm elm = this.GetElm( rk, null ) ;
            foreach ( var e in elm )
            {
                Invoker.Create( this, e ) ;
            }
        }
    }
}
