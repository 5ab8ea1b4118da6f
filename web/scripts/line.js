// The line entry of the five entry pages: an item name gives its id and units through the page's
// methods, and a unit its price and the quantity available (with the purchase price and tax where
// the page answers them). data-bill="1": the page's ProcessRequest_qty takes the original bill b_tr_id.
(function () {
    var script = document.currentScript, page = location.pathname;
    var with_bill = script.getAttribute('data-bill') == '1';
    var line = document.createElement('div');
    line.innerHTML = 'Item <input id="item_name_"/> <span id="item_id_"></span> Unit <select id="unit_name_"></select>'
        + ' Currency <input id="curr_name_"/> Branch <input id="branch_id_" value="1"/> Return <input id="is_back_" type="checkbox"/>'
        + (with_bill ? ' Original bill <input id="b_tr_id" value="0"/>' : '') + '<p id="line_result"></p>';
    script.parentNode.insertBefore(line, script);
    function $(id) { return document.getElementById(id); }
    function call(method, args, done) {
        var x = new XMLHttpRequest();
        x.open('POST', page + '/' + method);
        x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
        x.onload = function () { done(JSON.parse(x.responseText).d); };
        x.send(JSON.stringify(args));
    }
    $('item_name_').onchange = function () {
        call('ProcessRequest_item_id', { item_name_: this.value }, function (item) {
            $('item_id_').textContent = item ? item[0] : '';
            $('unit_name_').length = 0;
            if (item) call('ProcessRequest_units', { item_id_: +item[0] }, function (units) {
                units.forEach(function (u) { $('unit_name_').add(new Option(u)); });
                $('unit_name_').onchange();
            });
        });
    };
    $('unit_name_').onchange = function () {
        var args = { item_id_: $('item_id_').textContent, unit_name_: this.value, curr_name_: $('curr_name_').value,
            tr_type_: new URLSearchParams(location.search).get('t') || '1', is_back_: $('is_back_').checked, branch_id_: $('branch_id_').value };
        if (with_bill) args.b_tr_id = $('b_tr_id').value;
        call('ProcessRequest_qty', args, function (r) {
            $('line_result').textContent = 'Price ' + r[0] + ', available ' + r[1] + (r.length > 2 ? ', purchase price ' + r[2] + ', tax ' + r[3] : '');
        });
    };
})();
