/*
 * An empty marker attribute that carries no data and has no declared usage limits.
 */
using System;

namespace BelsaVo
{
    public class BelsaVoConfigAttribute : Attribute
    {
    }
}
