// Stand-in for the Spine runtime's Skeleton, Slot and SlotData (spine-csharp 2.x shape): a skeleton's named slots.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        public Skeleton(SkeletonData data)
        {
            foreach (SlotData slotData in data.Slots)
            {
                Slots.Add(new Slot(slotData));
            }
        }

        /// <summary>One slot per slot of the data, in draw order.</summary>
        public List<Slot> Slots { get; } = new List<Slot>();
    }

    public class Slot
    {
        public Slot(SlotData data)
        {
            Data = data;
        }

        public SlotData Data { get; }
    }

    public class SlotData
    {
        public SlotData(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
