using System;
using System.IO;
using Xunit;

namespace IxvoLio.Abp.Identity.Tests
{
    public class ExampleTests
    {
        [Fact]
        public void ExampleRunsEachJob()
        {
            var output = new StringWriter();
            Console.SetOut(output);

            typeof(Program).Assembly.EntryPoint!.Invoke(null, [Array.Empty<string>()]);

            Assert.Equal("""
                columns: DisplayName 100, Leader, MainOrganizationUnit, Leader, Secretary
                name: Bob Ray
                filter a: ann,bob
                phone unconfirmed: bob
                led by ann: bob
                full name: Corp/Sales/East
                """, output.ToString().Trim());
        }
    }
}
