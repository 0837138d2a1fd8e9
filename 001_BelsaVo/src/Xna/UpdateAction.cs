/*
 * Calls a supplied function every update with the elapsed seconds until it returns true, then
 * completes the action with no fixed duration.
 */
using System;
using BelsaVo;

namespace BelsaVo.Xna
{
	public class UpdateAction : ActionManagement
	{
		Func<float, bool> UpdateFunc;

		public UpdateAction(Sprite comp, Func<float, bool> updateFunc, Action callback)
			: base(comp, float.MaxValue, callback)
		{
			UpdateFunc = updateFunc;
		}

		protected override void OnUpdate()
		{
			if (UpdateFunc(ElapsedGameSeconds))
				OnActionReached();
		}
	}
}
