// Issue 15: membership fees (JasenmaksutAmmattiliitto on Evdanor), invoices, the fee calculator,
// exemption requests and the payment page.
using System;
using System.Linq;
using System.Threading.Tasks;
using AndroidPhone;
using Xunit;

namespace Tests
{
    public class JasenmaksutTests
    {
        [Fact]
        public async Task Evdanor_Kokeilu()
        {
            var phone = await Harness.LoginEvdanor();
            phone.Tap("Jäsenmaksut");
            phone.WaitForPage("JasenmaksutAmmattiliitto");
            System.Threading.Thread.Sleep(1500);
            throw new Exception(phone.Screen() + "\n" + string.Join("\n", phone.Events));
        }
    }
}
