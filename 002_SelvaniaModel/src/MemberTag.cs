/*
 * Member tag record holding a numeric id, a display name and a color string.
 */
namespace Selvania.Model
{
    public sealed class MemberTag
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }
    }
}
