using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Processcostv3.Infrastructure.Contexts;

#nullable disable

namespace Processcostv3.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BlazorHeroContext))]
    [Migration("20231114111538_NullableDecimal")]
    public partial class NullableDecimal : Migration
    {
    }
}
