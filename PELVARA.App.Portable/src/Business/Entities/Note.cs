/*
 * Maps a journey API note into the app's note by copying Id and Text. A null source gives null
 * instead of throwing.
 */
namespace PELVARA.App.Portable.Business.Entities
{
    public class Note
    {
        public string Id { get; set; }
        public string Text { get; set; }

        public static explicit operator Note(PELVARA.Api.DTO.Journey.Note json)
        {
            if (json is null)
                return null;
            return new()
            {
                Id = json.Id,
                Text = json.Text
            };
        }
    }
}
