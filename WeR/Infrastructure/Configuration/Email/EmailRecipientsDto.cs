/*
 * Recipient addresses for one e-mail; To starts as an empty list.
 */
using System.Collections.Generic;

namespace WeR.Infrastructure.Configuration.Email
{
    public class EmailRecipientsDto
    {
        public List<string> To { get; set; } = new List<string>();
    }
}
