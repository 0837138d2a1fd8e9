/*
 * Marker attribute with no members, carrying no data of its own.
 */
using System;

namespace BelsaVo
{
    public class BelsaVoConfigAttribute : Attribute
    {
    }
}
