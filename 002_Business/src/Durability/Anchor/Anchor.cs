/*
 * Anchor is an AnchorFixation whose copy method builds a new Anchor and fills it through the
 * inherited CopyTo, so the copy keeps the derived type.
 */
using Business.Interfaces;
using System;
using System.Collections.Generic;
using Business.Durability.Interface;
using Business.Shared;
using Business.Durability.Enums;
using Common.Enums;
using Common.Utils;

namespace Business.Durability.Anchor
{
	public class Anchor : AnchorFixation, IAnchor, IAnchorFixation
	{
		public Anchor()
		{
		}

		public override IAnchorFixation CopyFrom()
		{
			Anchor res = new Anchor();
			this.CopyTo(res);
			return res;
		}
	}
}
