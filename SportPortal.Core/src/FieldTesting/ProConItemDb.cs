/*
 * Pro or con entry with a header, text and author.
 */
using System;


namespace SportPortal.Core.FieldTesting
{
    public class ProConItemDb : IEntity, IEntityWithInDate
    {
        public ProConItemDb()
        {
            // Each new instance gets a fresh Guid and the local time as Indate; the setters can
            // overwrite both.
            Id = Guid.NewGuid();
            Indate = DateTime.Now;
        }

        public Guid Id { get; set; }

        public string UserId { get; set; }

        public DateTime? Indate { get; set; }

        public string Header { get; set; }

        public string Text { get; set; }
    }
}
