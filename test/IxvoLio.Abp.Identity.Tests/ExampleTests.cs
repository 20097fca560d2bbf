/*
 * Runs the example's entry point with console output captured and checks the whole text, one line
 * per job.
 */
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

            // Trim removes the final newline, and the raw literal drops its shared indentation, so
            // the lines compare exactly.
            Assert.Equal("""
                columns: DisplayName 100, Leader, MainOrganizationUnit, Leader, Secretary
                name: Bob Ray
                filter a: ann,bob; no filter: 2
                phone unconfirmed: bob
                led by ann: bob
                led after clearing: 0
                full name: Corp/Sales/East
                """, output.ToString().Trim());
        }
    }
}
